using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BELLATIX
{
    /// <summary>
    /// Interaction logic for SoilData.xaml
    /// </summary>
    public partial class SoilData : Window
    {
        PileGroupAnalysisDocuments m_PileGroupAnalysisDocuments;
        /// <summary>
        /// The drawing panel of the main window, handed in by the caller; it is repainted with the
        /// soil picture when the dialog loads.
        /// </summary>
        System.Windows.Forms.Panel m_Graphicspanel;
        /// <summary>
        /// The ten skin-friction bands, index j holding band j + 1 of the screen and entry j of
        /// shear_transfer and slip.
        /// </summary>
        TextBox[] shearBoxes;
        TextBox[] slipBoxes;
        Label[] fromLabels;
        Label[] toLabels;

        public SoilData(ref System.Windows.Forms.Panel panel)
        {
            InitializeComponent();
            m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;
            m_Graphicspanel = panel;
            shearBoxes = new TextBox[] { shear1, shear2, shear3, shear4, shear5, shear6, shear7, shear8, shear9, shear10 };
            slipBoxes = new TextBox[] { slip1, slip2, slip3, slip4, slip5, slip6, slip7, slip8, slip9, slip10 };
            fromLabels = new Label[] { from1, from2, from3, from4, from5, from6, from7, from8, from9, from10 };
            toLabels = new Label[] { to1, to2, to3, to4, to5, to6, to7, to8, to9, to10 };
        }

        /// <summary>
        /// Every input box in screen order, which is the order OK checks them in.
        /// </summary>
        TextBox[] InputBoxes()
        {
            TextBox[] boxes = new TextBox[25];
            boxes[0] = soilAs;
            boxes[1] = soilBs;
            boxes[2] = exponent;
            boxes[3] = plasticLimit;
            boxes[4] = pilePoint;
            shearBoxes.CopyTo(boxes, 5);
            slipBoxes.CopyTo(boxes, 15);
            return boxes;
        }

        /// <summary>
        /// Every box goes through InputKeyValidate and then the format check, as in
        /// PileGroupForces; the first failing box keeps the dialog open. The soil data has no range
        /// checks, and an empty box is stored as zero. Values are stored in internal units: As, Bs
        /// and the pile point modulus times Conv2 / Conv0^3, shear times Conv2 / Conv0^2, slip and
        /// plastic limit times Conv10; the exponent is unitless.
        /// </summary>
        public void OK(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox[] boxes = InputBoxes();
                foreach (TextBox box in boxes)
                {
                    if (Validations.InputKeyValidate(box) != -1) { return; }
                }
                foreach (TextBox box in boxes)
                {
                    if (!Validations.TextBoxValidationFormat(box)) { return; }
                }

                // These factors must match the ones used in Window_Loaded and in PrintReport.
                double subgradeConv = m_PileGroupAnalysisDocuments.Conv2 / m_PileGroupAnalysisDocuments.Conv0 / m_PileGroupAnalysisDocuments.Conv0 / m_PileGroupAnalysisDocuments.Conv0;
                double shearConv = m_PileGroupAnalysisDocuments.Conv2 / m_PileGroupAnalysisDocuments.Conv0 / m_PileGroupAnalysisDocuments.Conv0;
                double lengthConv = m_PileGroupAnalysisDocuments.Conv10;

                m_PileGroupAnalysisDocuments.pile.As = Convert.ToDouble(soilAs.Text) * subgradeConv;
                m_PileGroupAnalysisDocuments.pile.Bs = Convert.ToDouble(soilBs.Text) * subgradeConv;
                m_PileGroupAnalysisDocuments.pile.Expo = Convert.ToDouble(exponent.Text);
                m_PileGroupAnalysisDocuments.pile.xmax = Convert.ToDouble(plasticLimit.Text) * lengthConv;
                m_PileGroupAnalysisDocuments.pile.point_submod = Convert.ToDouble(pilePoint.Text) * subgradeConv;
                for (int j = 0; j < 10; j++)
                {
                    m_PileGroupAnalysisDocuments.pile.shear_transfer[j] = Convert.ToDouble(shearBoxes[j].Text) * shearConv;
                    m_PileGroupAnalysisDocuments.pile.slip[j] = Convert.ToDouble(slipBoxes[j].Text) * lengthConv;
                }

                // Marks the document as changed, so closing the main window offers to save.
                PileGroupAnalysisDocuments.checkedit = true;
            }
            catch (Exception)
            {
                MessageBox.Show("Input fields are not in correct format", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            this.Close();
        }

        public void Cancel(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Shows the stored values divided by the same factors OK multiplies by, with the units the
        /// report prints, and the From/To depth of each band.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                double subgradeConv = m_PileGroupAnalysisDocuments.Conv2 / m_PileGroupAnalysisDocuments.Conv0 / m_PileGroupAnalysisDocuments.Conv0 / m_PileGroupAnalysisDocuments.Conv0;
                double shearConv = m_PileGroupAnalysisDocuments.Conv2 / m_PileGroupAnalysisDocuments.Conv0 / m_PileGroupAnalysisDocuments.Conv0;
                double lengthConv = m_PileGroupAnalysisDocuments.Conv10;
                string subgradeUnit = m_PileGroupAnalysisDocuments.ABBR2 + "/" + m_PileGroupAnalysisDocuments.ABBR0 + "^3";

                AsUnit.Content = subgradeUnit;
                BsUnit.Content = subgradeUnit;
                pilePointUnit.Content = subgradeUnit;
                plasticLimitUnit.Content = m_PileGroupAnalysisDocuments.ABBR10;
                fromUnit.Content = m_PileGroupAnalysisDocuments.ABBR0;
                toUnit.Content = m_PileGroupAnalysisDocuments.ABBR0;
                shearUnit.Content = m_PileGroupAnalysisDocuments.ABBR2 + "/" + m_PileGroupAnalysisDocuments.ABBR0 + "^2";
                slipUnit.Content = m_PileGroupAnalysisDocuments.ABBR10;

                soilAs.Text = Validations.DisplayFormatDoubleValue(m_PileGroupAnalysisDocuments.pile.As / subgradeConv);
                soilBs.Text = Validations.DisplayFormatDoubleValue(m_PileGroupAnalysisDocuments.pile.Bs / subgradeConv);
                exponent.Text = Validations.DisplayFormatDoubleValue(m_PileGroupAnalysisDocuments.pile.Expo);
                plasticLimit.Text = Validations.DisplayFormatDoubleValue(m_PileGroupAnalysisDocuments.pile.xmax / lengthConv);
                pilePoint.Text = Validations.DisplayFormatDoubleValue(m_PileGroupAnalysisDocuments.pile.point_submod / subgradeConv);

                // Each band is a tenth of the group depth, printed with three decimals as in the
                // report: for a depth of 20, band j runs from 2j to 2j + 2.
                double deltay = GroupDepth();
                for (int j = 0; j < 10; j++)
                {
                    fromLabels[j].Content = (deltay * j / 10.0 / m_PileGroupAnalysisDocuments.Conv0).ToString("f3");
                    toLabels[j].Content = (deltay * (j + 1) / 10.0 / m_PileGroupAnalysisDocuments.Conv0).ToString("f3");
                    shearBoxes[j].Text = Validations.DisplayFormatDoubleValue(m_PileGroupAnalysisDocuments.pile.shear_transfer[j] / shearConv);
                    slipBoxes[j].Text = Validations.DisplayFormatDoubleValue(m_PileGroupAnalysisDocuments.pile.slip[j] / lengthConv);
                }

                // This switches the drawing panel to the soil picture once. The other picture
                // flags are cleared before the repaint so only the soil picture is drawn.
                if (PileGroupAnalysisDocuments.bmpFlag == false)
                {
                    PileGroupAnalysisDocuments.bmpFlag = true;
                    PileGroupAnalysisDocuments.LoadbmpFlag = false;
                    PileGroupAnalysisDocuments.geometrybmpFlag = false;
                    m_Graphicspanel.Refresh();
                }
                soilAs.Focus();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The vertical extent of the pile group, from the highest pile head to the lowest pile
        /// tip, worked out as PrintReport does for the skin-friction bands. A pile tip lies at y +
        /// length * r[2,1] with r[2,1] = -sin(beta), where beta is pi/2 - atan(batter) for a
        /// battered pile and pi/2 otherwise, less 0.0001 when only a bearing is given. With no
        /// piles the depth is 0.
        /// </summary>
        double GroupDepth()
        {
            if (m_PileGroupAnalysisDocuments.pile.numpiles <= 0) { return 0.0; }
            double ymin = 1.0e10;
            double ymax = -1.0e10;
            for (int j = 0; j < m_PileGroupAnalysisDocuments.pile.numpiles; j++)
            {
                double beta = Math.PI / 2.0;
                if (m_PileGroupAnalysisDocuments.pile.pile_batter[j] != 0)
                {
                    beta = (Math.PI / 2.0) - Math.Atan(m_PileGroupAnalysisDocuments.pile.pile_batter[j]);
                }
                else if (m_PileGroupAnalysisDocuments.pile.pile_alpha[j] != 0)
                {
                    beta = beta - 0.0001;
                }
                ymax = Math.Max(ymax, m_PileGroupAnalysisDocuments.pile.pile_xyz[1, j]);
                ymin = Math.Min(ymin, m_PileGroupAnalysisDocuments.pile.pile_xyz[1, j] - (m_PileGroupAnalysisDocuments.pile.pile_length[j] * Math.Sin(beta)));
            }
            return ymax - ymin;
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                string str = e.Key.ToString();
                // Escape closes the window without saving, the same as Cancel.
                if (str == "Escape") { this.Close(); }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Routes the input boxes to the decimal filter; only As, whose slope may be negative,
        /// takes a sign.
        /// </summary>
        private void FloatValue(object sender, KeyEventArgs e)
        {
            Validations.InputFloatValueOnly(sender as TextBox, e);
        }

        private void FloatValue1(object sender, KeyEventArgs e)
        {
            Validations.InputSignedFloatValueOnly(sender as TextBox, e);
        }

        /// <summary>
        /// The plastic limit box takes at most 4 characters, such as "1.25".
        /// </summary>
        private void PlasticValue(object sender, KeyEventArgs e)
        {
            Validations.InputFloatValueOnlyplastic(sender as TextBox, e);
        }

        /// <summary>
        /// Selecting the whole text on focus lets typing replace the old value instead of appending
        /// to it. All the boxes share this handler.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox box = sender as TextBox;
            box.SelectionStart = 0;
            box.SelectionLength = box.Text.Length;
        }
    }
}
