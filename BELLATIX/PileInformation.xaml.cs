/*
 * A WPF dialog that edits the pile settings held by the shared PileGroupAnalysisDocuments
 * instance. On load, Window_Loaded divides each stored value by a conversion factor built from
 * Conv4, Conv5 and Conv10, fills the text boxes and sets the unit labels from the ABBR fields. OK
 * runs three passes in order: InputKeyValidate on every box, then range checks in display units,
 * then multiplying each value back by the same factor and writing it into pile. Cancel, Escape and
 * a failed OK all leave pile untouched by the range checks, while a successful OK closes the
 * window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BELLATIX
{
    /// <summary>
    /// Interaction logic for PileInformation.xaml
    /// </summary>
    public partial class PileInformation : Window
    {
        /// <summary>
        /// Both Window_Loaded and OK read and write pile data through this reference, so there is
        /// no separate working copy to commit or discard.
        /// </summary>
        PileGroupAnalysisDocuments m_PileGroupAnalysisDocuments;
        public PileInformation()
        {
            InitializeComponent();
            m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;
        }

        /// <summary>
        /// Stops at the first box that fails, without closing, so the user can correct it; only
        /// when every check passes are the values converted and stored.
        /// </summary>
        public void OK(object sender, RoutedEventArgs e)
        {
            try
            {
                // A result other than -1 from InputKeyValidate ends the handler at once, and boxes
                // later in this chain are then not checked at all.
                if (Validations.InputKeyValidate(this.NumberOfPiles) != -1) { return; }
                else if (Validations.InputKeyValidate(this.pilewidth) != -1) { return; }
                else if (Validations.InputKeyValidate(this.piledepth) != -1) { return; }
                else if (Validations.InputKeyValidate(this.perimeter) != -1) { return; }
                else if (Validations.InputKeyValidate(this.shaftarea) != -1) { return; }
                else if (Validations.InputKeyValidate(this.pointarea) != -1) { return; }
                else if (Validations.InputKeyValidate(this.modulusE) != -1) { return; }
                else if (Validations.InputKeyValidate(this.inertiaIx) != -1) { return; }
                else if (Validations.InputKeyValidate(this.InertiaIy) != -1) { return; }
                else if (Validations.InputKeyValidate(this.TorsionJ) != -1) { return; }
                else if (Validations.InputKeyValidate(this.VertGroupfactor) != -1) { return; }
                else if (Validations.InputKeyValidate(this.latgroupgactor) != -1) { return; }

                // The modulus factor is Conv4 / Conv5 / Conv5, matching the ABBR4/ABBR5^2 label;
                // for example, Conv4 = 1 and Conv5 = 0.5 give 4, so an entry of 2 is stored as 8.
                double modulusConv = m_PileGroupAnalysisDocuments.Conv4 / m_PileGroupAnalysisDocuments.Conv5 / m_PileGroupAnalysisDocuments.Conv5;
                // Each range limit below is divided by its factor, so a fixed limit on the stored
                // value is checked against what the user typed; with Conv10 = 0.5 the width limits
                // become 11.9998 to 480 and inertia limits are divided by 0.0625.
                double inertiaConv = m_PileGroupAnalysisDocuments.Conv10 * m_PileGroupAnalysisDocuments.Conv10 * m_PileGroupAnalysisDocuments.Conv10 * m_PileGroupAnalysisDocuments.Conv10; // m^4
                double areaConv = m_PileGroupAnalysisDocuments.Conv10 * m_PileGroupAnalysisDocuments.Conv10; // m2
                //////// validation for the number of piles must be between 3 and 99
                if (!Validations.TextBoxValidation(this.NumberOfPiles, 3, 99)) { return; }
                ///////// validation for the pile_width
                if (!Validations.TextBoxValidation(this.pilewidth, (5.9999 / m_PileGroupAnalysisDocuments.Conv10), 240 / m_PileGroupAnalysisDocuments.Conv10)) { return; }
                //////// validation for the pile_depth. It can remain empty
                if (!Validations.TextBoxValidationFormat(this.piledepth)) { return; }

                //////// validation for the pile_perimeter
                if (!Validations.TextBoxValidation(this.perimeter, 6 / m_PileGroupAnalysisDocuments.Conv10, 10000 / m_PileGroupAnalysisDocuments.Conv10)) { return; }
                //////// validation for the pile_Area
                if (!Validations.TextBoxValidation(this.shaftarea, (6 / areaConv), (10000 / areaConv))) { return; }
                //////// validation for the pile_point
                if (!Validations.TextBoxValidation(this.pointarea, 6 / areaConv, 10000 / areaConv)) { return; }
                ////////////////validation for the E Modulus
                if (!Validations.TextBoxValidation(this.modulusE, (1000000 / modulusConv), (100000000 / modulusConv))) { return; }
                //////// validation for the inertiaX
                if (!Validations.TextBoxValidation(this.inertiaIx, 10 / inertiaConv, 100000000 / inertiaConv)) { return; }
                ////////////validation for the inertiaY
                if (!Validations.TextBoxValidation(this.InertiaIy, 10 / inertiaConv, 100000000 / inertiaConv)) { return; }
                ////////////// validation for the torsional J
                if (!Validations.TextBoxValidation(this.TorsionJ, 0.01 / inertiaConv, (100000000 / inertiaConv))) { return; }
                /////////// validation for the vertical group reduction factor
                if (!Validations.TextBoxValidation(this.VertGroupfactor, 1, 5)) { return; }
                // Validation for Lateral Group Reduction Factors.
                if (!Validations.TextBoxValidation(this.latgroupgactor, 1, 5)) { return; }
                // Values are written one field at a time, so if a conversion throws here, the
                // fields assigned before it keep their new values while the catch block reports
                // the error.
                m_PileGroupAnalysisDocuments.pile.numpiles = Convert.ToInt32(this.NumberOfPiles.Text);
                // The two fixity texts are copied unchanged and, unlike the numeric fields, go
                // through no validation or conversion.
                m_PileGroupAnalysisDocuments.pile.fixed_top = this.pilefixedattop.Text;
                m_PileGroupAnalysisDocuments.pile.fixed_bot = this.fixedatbottam.Text;
                m_PileGroupAnalysisDocuments.pile.pile_width = Convert.ToDouble(this.pilewidth.Text) * m_PileGroupAnalysisDocuments.Conv10;
                if (piledepth.Text.Length != 0)
                {
                    m_PileGroupAnalysisDocuments.pile.pile_depth = Convert.ToDouble(this.piledepth.Text) * m_PileGroupAnalysisDocuments.Conv10;
                }
                else { m_PileGroupAnalysisDocuments.pile.pile_depth = 0.0; }
                m_PileGroupAnalysisDocuments.pile.pile_perimeter = Convert.ToDouble(this.perimeter.Text) * m_PileGroupAnalysisDocuments.Conv10;
                // Shaft and point areas both use Conv10 squared, the same factor their range
                // limits were divided by.
                m_PileGroupAnalysisDocuments.pile.pile_area = Convert.ToDouble(this.shaftarea.Text) * areaConv;
                m_PileGroupAnalysisDocuments.pile.area_point = Convert.ToDouble(this.pointarea.Text) * areaConv;
                m_PileGroupAnalysisDocuments.pile.pile_emod = Convert.ToDouble(this.modulusE.Text) * modulusConv;
                m_PileGroupAnalysisDocuments.pile.pile_ix = Convert.ToDouble(this.inertiaIx.Text) * inertiaConv;
                m_PileGroupAnalysisDocuments.pile.pile_iy = Convert.ToDouble(this.InertiaIy.Text) * inertiaConv;
                m_PileGroupAnalysisDocuments.pile.pile_j = Convert.ToDouble(this.TorsionJ.Text) * inertiaConv;
                // The two group reduction factors have no unit and are stored exactly as typed,
                // within the 1 to 5 range checked above.
                m_PileGroupAnalysisDocuments.pile.vert_reduct_fact = Convert.ToDouble(this.VertGroupfactor.Text);
                m_PileGroupAnalysisDocuments.pile.lateral_reduct_fact = Convert.ToDouble(this.latgroupgactor.Text);
                // A static flag on the class, not on the instance, so it is set for the whole
                // program.
                PileGroupAnalysisDocuments.checkedit = true;
                // Clears the coordinate, length, alpha and batter entries for every pile slot from
                // numpiles up to index 98; with numpiles = 5 slots 5 to 98 are zeroed, and with 99
                // the loop does not run. The second dimension of pile_xyz and the other arrays
                // must have at least 99 entries.
                for (int i = m_PileGroupAnalysisDocuments.pile.numpiles; i < 99; i++)
                {
                    m_PileGroupAnalysisDocuments.pile.pile_xyz[0, i] = 0;
                    m_PileGroupAnalysisDocuments.pile.pile_xyz[1, i] = 0;
                    m_PileGroupAnalysisDocuments.pile.pile_xyz[2, i] = 0;
                    m_PileGroupAnalysisDocuments.pile.pile_length[i] = 0;
                    m_PileGroupAnalysisDocuments.pile.pile_alpha[i] = 0;
                    m_PileGroupAnalysisDocuments.pile.pile_batter[i] = 0;
                }
            }
            catch (Exception)
            {
                // Returning here skips Close, so the dialog stays open with the user's text
                // intact.
                MessageBox.Show("Input fields are not in correct format", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // Reached only when every check passed and all values were stored.
            this.Close();
        }

        /// <summary>
        /// Closes without touching pile, so nothing typed in the dialog is kept.
        /// </summary>
        public void Cancel(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Fills the form from the stored pile data; it must use the same factors as OK so that
        /// opening the dialog and pressing OK unchanged gives back the same stored values.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same three factors as in OK; changing one without the other would make each OK
                // rescale the stored values.
                double modulusConv = m_PileGroupAnalysisDocuments.Conv4 / m_PileGroupAnalysisDocuments.Conv5 / m_PileGroupAnalysisDocuments.Conv5;
                double inertiaConv = m_PileGroupAnalysisDocuments.Conv10 * m_PileGroupAnalysisDocuments.Conv10 * m_PileGroupAnalysisDocuments.Conv10 * m_PileGroupAnalysisDocuments.Conv10; // m^4
                double areaConv = m_PileGroupAnalysisDocuments.Conv10 * m_PileGroupAnalysisDocuments.Conv10; // m2
                // The area label is used for both area boxes.
                string areaUnitText = m_PileGroupAnalysisDocuments.ABBR10 + "^2";
                // The modulus label is built as ABBR4/ABBR5^2, which corresponds to the Conv4 /
                // Conv5 / Conv5 factor above.
                string modulusUnitText = m_PileGroupAnalysisDocuments.ABBR4 + "/" + m_PileGroupAnalysisDocuments.ABBR5 + "^2";
                string inertiaUnitText = m_PileGroupAnalysisDocuments.ABBR10 + "^4";
                // Width, depth and perimeter are all lengths and share the ABBR10 label.
                this.widthUnit.Content = m_PileGroupAnalysisDocuments.ABBR10;
                this.depthunit.Content = m_PileGroupAnalysisDocuments.ABBR10;
                this.perimeterunit.Content = m_PileGroupAnalysisDocuments.ABBR10;
                this.shaftareaunit.Content = areaUnitText;
                this.Pointareaunit.Content = areaUnitText;
                this.ModulusUnit.Content = modulusUnitText;
                this.IxUnit.Content = inertiaUnitText;
                this.IyUnit.Content = inertiaUnitText;
                this.torsionUnit.Content = inertiaUnitText;
                // The pile count and the two fixity texts have no unit and are shown as stored.
                NumberOfPiles.Text = Convert.ToString(m_PileGroupAnalysisDocuments.pile.numpiles);
                pilefixedattop.Text = m_PileGroupAnalysisDocuments.pile.fixed_top;
                fixedatbottam.Text = m_PileGroupAnalysisDocuments.pile.fixed_bot;
                double solution = 0;
                // Each display value is the stored value divided by its factor, the inverse of the
                // multiplication in OK; with Conv10 = 0.5 a stored width of 10 shows as 20.
                solution = (m_PileGroupAnalysisDocuments.pile.pile_width) / (m_PileGroupAnalysisDocuments.Conv10);
                pilewidth.Text = Validations.DisplayFormatDoubleValue(solution);
                // A stored depth of 0.0, which OK writes for an empty box, shows as zero rather
                // than as an empty box.
                solution = (m_PileGroupAnalysisDocuments.pile.pile_depth) / (m_PileGroupAnalysisDocuments.Conv10);
                piledepth.Text = Validations.DisplayFormatDoubleValue(solution);
                solution = (m_PileGroupAnalysisDocuments.pile.pile_perimeter) / (m_PileGroupAnalysisDocuments.Conv10);
                perimeter.Text = Validations.DisplayFormatDoubleValue(solution);
                solution = (m_PileGroupAnalysisDocuments.pile.pile_area) / (areaConv);
                shaftarea.Text = Validations.DisplayFormatDoubleValue(solution);
                solution = m_PileGroupAnalysisDocuments.pile.area_point / (areaConv);
                pointarea.Text = Validations.DisplayFormatDoubleValue(solution);
                solution = m_PileGroupAnalysisDocuments.pile.pile_emod / modulusConv;
                modulusE.Text = Validations.DisplayFormatDoubleValue(solution);
                solution = m_PileGroupAnalysisDocuments.pile.pile_ix / (inertiaConv);
                inertiaIx.Text = Validations.DisplayFormatDoubleValue(solution);
                solution = m_PileGroupAnalysisDocuments.pile.pile_iy / (inertiaConv);
                InertiaIy.Text = Validations.DisplayFormatDoubleValue(solution);
                solution = m_PileGroupAnalysisDocuments.pile.pile_j / (inertiaConv);
                TorsionJ.Text = Validations.DisplayFormatDoubleValue(solution);
                // The reduction factors are shown without conversion, matching how OK stores them.
                solution = m_PileGroupAnalysisDocuments.pile.vert_reduct_fact;
                VertGroupfactor.Text = Validations.DisplayFormatDoubleValue(solution);
                solution = m_PileGroupAnalysisDocuments.pile.lateral_reduct_fact;
                latgroupgactor.Text = Validations.DisplayFormatDoubleValue(solution);
                // Runs only when geometrybmpFlag is false: it clears bmpFlag and LoadbmpFlag, sets
                // geometrybmpFlag, and asks objforpanelpaint to repaint, so a second load with the
                // flag already set does no repaint.
                if (PileGroupAnalysisDocuments.geometrybmpFlag == false)
                {
                    PileGroupAnalysisDocuments.bmpFlag = false;
                    PileGroupAnalysisDocuments.LoadbmpFlag = false;
                    PileGroupAnalysisDocuments.geometrybmpFlag = true;
                    m_PileGroupAnalysisDocuments.objforpanelpaint.Refresh();
                }
                // Puts the cursor in the first box; its GotFocus handler then selects the whole
                // pile count.
                NumberOfPiles.Focus();
            }
            catch (Exception)
            {
            }
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // The key is compared by its enum name, so only the Escape key closes the window,
                // again without saving.
                string str = e.Key.ToString();
                if (str == "Escape") { this.Close(); }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Passes the box and key event to Validations to limit the box to integer input; if the
        /// sender is not a TextBox, the as cast passes null.
        /// </summary>
        private void IntegerValue(object sender, KeyEventArgs e)
        {
            Validations.InputIntegerValueOnly(sender as TextBox, e);
        }
        /// <summary>
        /// Same as IntegerValue but allows decimal input, used by the measurement boxes.
        /// </summary>
        private void FloatValue(object sender, KeyEventArgs e)
        {
            Validations.InputFloatValueOnly(sender as TextBox, e);
        }

        /// <summary>
        /// Selects all of the existing text when the box gains focus, so typing replaces the value
        /// instead of adding to it.
        /// </summary>
        private void NumberOfPiles_GotFocus(object sender, RoutedEventArgs e)
        {
            NumberOfPiles.SelectionStart = 0;
            NumberOfPiles.SelectionLength = NumberOfPiles.Text.Length;
        }
        /// <summary>
        /// The handlers that follow repeat this select-all pattern, one for each entry box.
        /// </summary>
        private void pilewidth_GotFocus(object sender, RoutedEventArgs e)
        {
            pilewidth.SelectionStart = 0;
            pilewidth.SelectionLength = pilewidth.Text.Length;
        }
        private void piledepth_GotFocus(object sender, RoutedEventArgs e)
        {
            piledepth.SelectionStart = 0;
            piledepth.SelectionLength = piledepth.Text.Length;
        }
        private void perimeter_GotFocus(object sender, RoutedEventArgs e)
        {
            perimeter.SelectionStart = 0;
            perimeter.SelectionLength = perimeter.Text.Length;
        }
        private void shaftarea_GotFocus(object sender, RoutedEventArgs e)
        {
            shaftarea.SelectionStart = 0;
            shaftarea.SelectionLength = shaftarea.Text.Length;
        }
        private void pointarea_GotFocus(object sender, RoutedEventArgs e)
        {
            pointarea.SelectionStart = 0;
            pointarea.SelectionLength = pointarea.Text.Length;
        }
        private void modulusE_GotFocus(object sender, RoutedEventArgs e)
        {
            modulusE.SelectionStart = 0;
            modulusE.SelectionLength = modulusE.Text.Length;
        }
        private void inertiaIx_GotFocus(object sender, RoutedEventArgs e)
        {
            inertiaIx.SelectionStart = 0;
            inertiaIx.SelectionLength = inertiaIx.Text.Length;
        }
        private void InertiaIy_GotFocus(object sender, RoutedEventArgs e)
        {
            InertiaIy.SelectionStart = 0;
            InertiaIy.SelectionLength = InertiaIy.Text.Length;
        }
        private void TorsionJ_GotFocus(object sender, RoutedEventArgs e)
        {
            TorsionJ.SelectionStart = 0;
            TorsionJ.SelectionLength = TorsionJ.Text.Length;
        }
        private void VertGroupfactor_GotFocus(object sender, RoutedEventArgs e)
        {
            VertGroupfactor.SelectionStart = 0;
            VertGroupfactor.SelectionLength = VertGroupfactor.Text.Length;
        }
        private void latgroupgactor_GotFocus(object sender, RoutedEventArgs e)
        {
            latgroupgactor.SelectionStart = 0;
            latgroupgactor.SelectionLength = latgroupgactor.Text.Length;
        }
    }
}
