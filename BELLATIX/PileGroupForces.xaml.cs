/*
 * Dialog for the point where loads act and for six load components: three forces in forces[0..2]
 * and three moments in forces[3..5]. Values are stored in internal units and shown in display
 * units. Lengths are divided or multiplied by Conv0, forces by Conv2, and moments by Conv0 times
 * Conv2. Loading shows the stored values. OK validates the entries, range-checks the coordinates
 * against limits derived from the pile coordinates, writes the results back to the shared pile
 * object and marks the document as edited.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EvnoDor;

namespace BELLATIX
{
    /// <summary>
    /// Interaction logic for PileGroupForces.xaml
    /// </summary>
    public partial class PileGroupForces : Window
    {
        public PileGroupAnalysisDocuments m_PileGroupAnalysisDocuments;
        /// <summary>
        /// Set to true by ranges() when every pile has a zero or negative x (Rx) or z (Rz)
        /// coordinate; nothing in this class resets them to false.
        /// </summary>
        bool Rx;
        bool Rz;
        public PileGroupForces()
        {
            InitializeComponent();
            m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;
            
        }
        /// <summary>
        /// Checks run in order: key validation, which must return -1, then number format, then
        /// ranges. The first failure returns with the dialog still open. rangesnew runs before the
        /// range checks so that maxX, maxY and maxZ reflect the current pile coordinates and the
        /// forces stored before this OK.
        /// </summary>
        public void OK(object sender, RoutedEventArgs e)
        {
            try
            {
                if (-1 != Validations.InputKeyValidate(CGX)) return;
                if (-1 != Validations.InputKeyValidate(CGY)) return;
                if (-1 != Validations.InputKeyValidate(CGZ)) return;
                if (-1 != Validations.InputKeyValidate(loadPX)) return;
                if (-1 != Validations.InputKeyValidate(loadPY)) return;
                if (-1 != Validations.InputKeyValidate(loadPZ)) return;
                if (-1 != Validations.InputKeyValidate(momentMX)) return;
                if (-1 != Validations.InputKeyValidate(momentMY)) return;
                if (-1 != Validations.InputKeyValidate(momentMZ)) return;

                if (!Validations.TextBoxValidationFormat(CGX)) return;
                if (!Validations.TextBoxValidationFormat(CGY)) return;
                if (!Validations.TextBoxValidationFormat(CGZ)) return;
                if (!Validations.TextBoxValidationFormat(loadPX)) return;
                if (!Validations.TextBoxValidationFormat(loadPY)) return;
                if (!Validations.TextBoxValidationFormat(loadPZ)) return;
                if (!Validations.TextBoxValidationFormat(momentMX)) return;
                if (!Validations.TextBoxValidationFormat(momentMY)) return;
                if (!Validations.TextBoxValidationFormat(momentMZ)) return;

                m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;
                double momentConv = m_PileGroupAnalysisDocuments.Conv2 * m_PileGroupAnalysisDocuments.Conv0;
                

            rangesnew();

                // Allowed ranges in display units: x from 0 to maxX/Conv0, z from 0 to maxZ/Conv0,
                // and y from maxY/Conv0 to (maxY+120)/Conv0. For example, with Conv0 = 1 and maxY
                // = 5, y must lie between 5 and 125. When rangesnew found a nonzero stored force,
                // maxY is 0, so y runs from 0 to 120/Conv0.
                if (!Validations.TextBoxValidationXYZ(CGX, 0, (m_PileGroupAnalysisDocuments.maxX / m_PileGroupAnalysisDocuments.Conv0))) return;
                if (!Validations.TextBoxValidationXYZ(CGY, (m_PileGroupAnalysisDocuments.maxY) / m_PileGroupAnalysisDocuments.Conv0, (m_PileGroupAnalysisDocuments.maxY + 120) / m_PileGroupAnalysisDocuments.Conv0)) return;
                if (!Validations.TextBoxValidationXYZ(CGZ, 0, (m_PileGroupAnalysisDocuments.maxZ / m_PileGroupAnalysisDocuments.Conv0))) return;
                // Only the y load has a bound (±1,000,000 display units); the other loads and the
                // moments are not range-checked here.
                if (!Validations.TextBoxValidationXYZ(loadPY, -1000000.0, 1000000.0)) return;








                m_PileGroupAnalysisDocuments.pile.force_cg[0] = Convert.ToDouble(CGX.Text) * m_PileGroupAnalysisDocuments.Conv0;
                m_PileGroupAnalysisDocuments.pile.force_cg[1] = Convert.ToDouble(CGY.Text) * m_PileGroupAnalysisDocuments.Conv0;
                m_PileGroupAnalysisDocuments.pile.force_cg[2] = Convert.ToDouble(CGZ.Text) * m_PileGroupAnalysisDocuments.Conv0;

                // An empty load or moment field is stored as 0 instead of being parsed.
                if (loadPX.Text.Length > 0)
                    m_PileGroupAnalysisDocuments.pile.forces[0] = Convert.ToDouble(loadPX.Text) * m_PileGroupAnalysisDocuments.Conv2;
                else
                    m_PileGroupAnalysisDocuments.pile.forces[0] = 0;
                if (loadPY.Text.Length > 0)
                    m_PileGroupAnalysisDocuments.pile.forces[1] = Convert.ToDouble(loadPY.Text) * m_PileGroupAnalysisDocuments.Conv2;
                else
                    m_PileGroupAnalysisDocuments.pile.forces[1] = 0;
                if (loadPZ.Text.Length > 0)
                    m_PileGroupAnalysisDocuments.pile.forces[2] = Convert.ToDouble(loadPZ.Text) * m_PileGroupAnalysisDocuments.Conv2;
                else
                    m_PileGroupAnalysisDocuments.pile.forces[2] = 0;
                if (momentMX.Text.Length > 0)
                    m_PileGroupAnalysisDocuments.pile.forces[3] = Convert.ToDouble(momentMX.Text) * momentConv;
                else
                    m_PileGroupAnalysisDocuments.pile.forces[3] = 0;
                if (momentMY.Text.Length > 0)
                    m_PileGroupAnalysisDocuments.pile.forces[4] = Convert.ToDouble(momentMY.Text) * momentConv;
                else
                    m_PileGroupAnalysisDocuments.pile.forces[4] = 0;
                if (momentMZ.Text.Length > 0)
                    m_PileGroupAnalysisDocuments.pile.forces[5] = Convert.ToDouble(momentMZ.Text) * momentConv;
                else
                    m_PileGroupAnalysisDocuments.pile.forces[5] = 0;

                // Marks unsaved changes, which the main window checks when it closes.
                PileGroupAnalysisDocuments.checkedit = true;

            }
            catch(Exception)
            {
                // On any exception the dialog stays open, and values written to pile before the
                // failing line remain changed.
                return;
            }

            // Reached only when every check passed and every value was stored.
            Close();



        }

        public void Cancel(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Fills the unit labels and shows the stored values in display units. For example, force
        /// unit "kN" and length unit "m" give the moment label "kN-m". Any exception is swallowed,
        /// so fields after the failing step stay as they are.
        /// </summary>
        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;

                double momentConv = m_PileGroupAnalysisDocuments.Conv0 * m_PileGroupAnalysisDocuments.Conv2;
                string momentabbreviation;
                momentabbreviation = m_PileGroupAnalysisDocuments.ABBR2 + "-" + m_PileGroupAnalysisDocuments.ABBR0;
                Xunit.Content = m_PileGroupAnalysisDocuments.ABBR0;
                Yunit.Content = m_PileGroupAnalysisDocuments.ABBR0;
                Zunit.Content = m_PileGroupAnalysisDocuments.ABBR0;

                PXunit.Content = m_PileGroupAnalysisDocuments.ABBR2;
                pyunit.Content = m_PileGroupAnalysisDocuments.ABBR2;
                pzunit.Content = m_PileGroupAnalysisDocuments.ABBR2;

                Mxunit.Content = momentabbreviation;
                Myunit.Content = momentabbreviation;
                Mzunit.Content = momentabbreviation;

                // Runs before the fields are filled so that a defaulted load point is shown.
                rangexz();

                CGX.Text = Validations.DisplayFormatDoubleValue(m_PileGroupAnalysisDocuments.pile.force_cg[0] / m_PileGroupAnalysisDocuments.Conv0);
                CGY.Text = Validations.DisplayFormatDoubleValue(m_PileGroupAnalysisDocuments.pile.force_cg[1] / m_PileGroupAnalysisDocuments.Conv0);
                CGZ.Text = Validations.DisplayFormatDoubleValue(m_PileGroupAnalysisDocuments.pile.force_cg[2] / m_PileGroupAnalysisDocuments.Conv0);
                loadPX.Text = Validations.DisplayFormatDoubleValue(m_PileGroupAnalysisDocuments.pile.forces[0] / m_PileGroupAnalysisDocuments.Conv2);
                loadPY.Text = Validations.DisplayFormatDoubleValue(m_PileGroupAnalysisDocuments.pile.forces[1] / m_PileGroupAnalysisDocuments.Conv2);
                loadPZ.Text = Validations.DisplayFormatDoubleValue(m_PileGroupAnalysisDocuments.pile.forces[2] / m_PileGroupAnalysisDocuments.Conv2);
                momentMX.Text = Validations.DisplayFormatDoubleValue(m_PileGroupAnalysisDocuments.pile.forces[3] / momentConv);
                momentMY.Text = Validations.DisplayFormatDoubleValue(m_PileGroupAnalysisDocuments.pile.forces[4] / momentConv);
                momentMZ.Text = Validations.DisplayFormatDoubleValue(m_PileGroupAnalysisDocuments.pile.forces[5] / momentConv);
                // Recomputes the pile extents and centroid after the display is filled.
                rangesnew();

                // LoadbmpFlag makes this repaint happen only on the first load while it stays
                // false; later loads skip it.
                if (!PileGroupAnalysisDocuments.LoadbmpFlag)
                {
                    PileGroupAnalysisDocuments.LoadbmpFlag = true;
                    PileGroupAnalysisDocuments.bmpFlag = false;
                    PileGroupAnalysisDocuments.geometrybmpFlag = false;
                    m_PileGroupAnalysisDocuments.objforpanelpaint.Refresh();
                }                
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Escape closes the window the same way Cancel does, without storing the entries.
        /// </summary>
        void Window_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                string key = e.Key.ToString();

                if (key == "Escape")
                {
                    this.Close();
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// These handlers pass each key press to the matching Validations filter; the "as" cast
        /// gives null when the sender is not a TextBox.
        /// </summary>
        void IntegerValue(object sender, KeyEventArgs e)
        {
            Validations.InputIntegerValueOnly(sender as TextBox, e);
        }

        void FloatValue(object sender, KeyEventArgs e)
        {
            Validations.InputFloatValueOnly(sender as TextBox, e);
        }

        void FloatValue1(object sender, KeyEventArgs e)
        {
            Validations.InputSignedFloatValueOnly(sender as TextBox, e);
        }

        #region Selection Changed


        /// <summary>
        /// Each GotFocus handler selects the whole text, so typing replaces the current value.
        /// </summary>
        private void CGX_GotFocus(object sender, RoutedEventArgs e)
        {
            this.CGX.SelectionStart = 0;
            CGX.SelectionLength = this.CGX.Text.Length;
        }

        private void CGY_GotFocus(object sender, RoutedEventArgs e)
        {
            this.CGY.SelectionStart = 0;
            CGY.SelectionLength = this.CGY.Text.Length;
        }

        private void CGZ_GotFocus(object sender, RoutedEventArgs e)
        {
            this.CGZ.SelectionStart = 0;
            CGZ.SelectionLength = this.CGZ.Text.Length;
        }

        private void momentMX_GotFocus(object sender, RoutedEventArgs e)
        {
            this.momentMX.SelectionStart = 0;
            momentMX.SelectionLength = this.momentMX.Text.Length;
        }

        private void momentMY_GotFocus(object sender, RoutedEventArgs e)
        {
            this.momentMY.SelectionStart = 0;
            momentMY.SelectionLength = this.momentMY.Text.Length;
        }

        private void momentMZ_GotFocus(object sender, RoutedEventArgs e)
        {
            this.momentMZ.SelectionStart = 0;
            momentMZ.SelectionLength = this.momentMZ.Text.Length;
        }

        private void loadPX_GotFocus(object sender, RoutedEventArgs e)
        {
            this.loadPX.SelectionStart = 0;
            loadPX.SelectionLength = this.loadPX.Text.Length;
        }

        private void loadPY_GotFocus(object sender, RoutedEventArgs e)
        {
            this.loadPY.SelectionStart = 0;
            loadPY.SelectionLength = this.loadPY.Text.Length;
        }

        private void loadPZ_GotFocus(object sender, RoutedEventArgs e)
        {
            this.loadPZ.SelectionStart = 0;
            loadPZ.SelectionLength = this.loadPZ.Text.Length;
        }
        #endregion

        /// <summary>
        /// Finds the largest pile x, y and z starting from 0, so negative coordinates give 0. It
        /// stores maxx and maxz as found and maxy divided by Conv0. It then pulls the load point
        /// toward the piles: for example, with maxxx = 8, an x of 10 becomes 2 (a quarter of 8).
        /// </summary>
        public void ranges()
        {
            double maxxx = 0.0;
            double maxyy = 0.0;
            double maxzz = 0.0;

            for (int i = 0; i < m_PileGroupAnalysisDocuments.pile.numpiles; i++)
            {
                maxxx = Math.Max(maxxx, m_PileGroupAnalysisDocuments.pile.pile_xyz[0, i]);
                maxyy = Math.Max(maxyy, m_PileGroupAnalysisDocuments.pile.pile_xyz[1, i]);
                maxzz = Math.Max(maxzz, m_PileGroupAnalysisDocuments.pile.pile_xyz[2, i]);

            }
            m_PileGroupAnalysisDocuments.maxx = maxxx;
            m_PileGroupAnalysisDocuments.maxy = maxyy / m_PileGroupAnalysisDocuments.Conv0;
            m_PileGroupAnalysisDocuments.maxz = maxzz;
            if (maxxx != 0)	// in the cas of axiz
            {
                if (m_PileGroupAnalysisDocuments.pile.force_cg[0] > maxxx)
                    m_PileGroupAnalysisDocuments.pile.force_cg[0] = maxxx / 4;
            }

            double cgY = m_PileGroupAnalysisDocuments.pile.force_cg[1] / m_PileGroupAnalysisDocuments.Conv0;

            // The y check compares against maxy after dividing by Conv0. Any y outside maxy to
            // maxy+10 is replaced by maxy.
            if (cgY > (m_PileGroupAnalysisDocuments.maxy + 10 )|| cgY < m_PileGroupAnalysisDocuments.maxy)	// in the case of axiz
            {

                m_PileGroupAnalysisDocuments.pile.force_cg[1] = m_PileGroupAnalysisDocuments.maxy;
            }

            if (maxzz != 0)	// in the case of axiz
            {
                if (m_PileGroupAnalysisDocuments.pile.force_cg[2] > maxzz)
                    m_PileGroupAnalysisDocuments.pile.force_cg[2] = maxzz / 4;
            }
            if (maxxx == 0)
            {
                this.Rx = true;
            }
            if (maxzz == 0)
            {
                this.Rz = true;
            }
        }

	    /// <summary>
	    /// Recomputes the pile extents and the area-weighted x and z centroid of the piles. Because
	    /// one pile_area applies to every pile, the centroid is the plain mean; for example, piles
	    /// at x = 0, 4, 8 give xcg = 4. With no piles, totalArea is 0 and both divisions give NaN
	    /// rather than throwing.
	    /// </summary>
	    public void rangesnew()
	    {


    		// The accumulators must start at zero because this method can run several times on the
    		// same document.
    		m_PileGroupAnalysisDocuments.xcg=m_PileGroupAnalysisDocuments.zcg=m_PileGroupAnalysisDocuments.totalArea=m_PileGroupAnalysisDocuments.maxX=m_PileGroupAnalysisDocuments.maxY=m_PileGroupAnalysisDocuments.maxZ=0.0;
	    for(int i=0; i< m_PileGroupAnalysisDocuments.pile.numpiles; i++)
    	{
		    m_PileGroupAnalysisDocuments.maxX=Math.Max(m_PileGroupAnalysisDocuments.maxX, m_PileGroupAnalysisDocuments.pile.pile_xyz[0,i]);
		    m_PileGroupAnalysisDocuments.maxY=Math.Max(m_PileGroupAnalysisDocuments.maxY, m_PileGroupAnalysisDocuments.pile.pile_xyz[1,i]);
		    m_PileGroupAnalysisDocuments.maxZ=Math.Max(m_PileGroupAnalysisDocuments.maxZ, m_PileGroupAnalysisDocuments.pile.pile_xyz[2,i]);

		    m_PileGroupAnalysisDocuments.xcg +=    m_PileGroupAnalysisDocuments.pile.pile_area *  m_PileGroupAnalysisDocuments.pile.pile_xyz[0,i];
		    m_PileGroupAnalysisDocuments.zcg +=   m_PileGroupAnalysisDocuments.pile.pile_area *  m_PileGroupAnalysisDocuments.pile.pile_xyz[2,i];
		    m_PileGroupAnalysisDocuments.totalArea +=     m_PileGroupAnalysisDocuments.pile.pile_area;
    	}

	    m_PileGroupAnalysisDocuments.xcg =  m_PileGroupAnalysisDocuments.xcg/ m_PileGroupAnalysisDocuments.totalArea;
	    m_PileGroupAnalysisDocuments.zcg =  m_PileGroupAnalysisDocuments.zcg/  m_PileGroupAnalysisDocuments.totalArea;

	    // flag becomes 1 if any of the six stored loads or moments is nonzero. Convert.ToBoolean
	    // on a double is true for any nonzero value.
	    m_PileGroupAnalysisDocuments.flag=0;

    	for(int i=0; i<6; i++)
    	{
		    if(Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.forces[i]))
		    {
			    m_PileGroupAnalysisDocuments.flag=1;
			    break;
		    }
    	}
	    // When loads are present, the centroid and maxY are cleared, so OK then checks y against
	    // the fixed range 0 to 120/Conv0.
	    if(Convert.ToBoolean(m_PileGroupAnalysisDocuments.flag))
	    {
		     m_PileGroupAnalysisDocuments.xcg=0.0;
		     m_PileGroupAnalysisDocuments.zcg=0.0;
		     m_PileGroupAnalysisDocuments.maxY=0.0;
    	}

        }

        /// <summary>
        /// Only when all six loads and moments are zero, a zero x or z load-point coordinate is set
        /// to the mean pile coordinate. For example, piles at x = 2 and 6 give 4. With no piles,
        /// this divides 0 by 0 and gives NaN.
        /// </summary>
        public void rangexz()
        {
            int flag = 0;
            for (int i = 0; i < 6; i++)
            {
                if (m_PileGroupAnalysisDocuments.pile.forces[i] != 0)
                {
                    flag = 1;
                }
            }
            double sumX = 0.0;
            double sumZ = 0.0;
            if (flag != 1)
            {
                for (int i = 0; i < m_PileGroupAnalysisDocuments.pile.numpiles; i++)
                {
                    sumX += m_PileGroupAnalysisDocuments.pile.pile_xyz[0, i];
                    sumZ += m_PileGroupAnalysisDocuments.pile.pile_xyz[2, i];
                }
                if (m_PileGroupAnalysisDocuments.pile.force_cg[0] == 0)
                    m_PileGroupAnalysisDocuments.pile.force_cg[0] = sumX / m_PileGroupAnalysisDocuments.pile.numpiles;
                if (m_PileGroupAnalysisDocuments.pile.force_cg[2] == 0)
                    m_PileGroupAnalysisDocuments.pile.force_cg[2] = sumZ / m_PileGroupAnalysisDocuments.pile.numpiles;

            }

        }
    }
}
