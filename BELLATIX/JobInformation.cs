/*
 * Edits the job header of the shared pile document. Window_Loaded fills the four text boxes from
 * the pile object held by the PileGroupAnalysisDocuments singleton, and OK copies the boxes back
 * into it, raises the static checkedit flag and closes. Cancel and the Escape key close the window
 * without writing anything back. Each box's LostFocus handler overwrites checkedit with the result
 * of Validations.focusCalled for that box, so the flag holds whatever the last box left produced.
 * IntegerValue and FloatValue are key filters that refuse a key by marking it handled.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using System.Windows.Forms;
using Drawing = System.Drawing;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;

namespace BELLATIX
{
    /// <summary>
    /// Interaction logic for JobInformation.xaml
    /// </summary>
    public partial class JobInformation : Window
    {
      
        /// <summary>
        /// Shared document whose pile object this window reads and writes. It is fetched again from
        /// Instance in Window_Loaded and OK, so those handlers act on the current singleton.
        /// </summary>
        PileGroupAnalysisDocuments m_PileGroupAnalysisDocuments;
        
        public JobInformation()
        {
            InitializeComponent();

            m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;
            
          
        }

        #region WINDOW LOADED AND KEY UP
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any exception while copying the four pile fields is swallowed, which leaves the
                // boxes as far as they were filled.
                m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;
                 job_id.Text=m_PileGroupAnalysisDocuments.pile.jobID;
                 pile_id.Text=m_PileGroupAnalysisDocuments.pile.pileID ;
                jobDiscription.Text= m_PileGroupAnalysisDocuments.pile.jobdiscription ;
                designedBy.Text=m_PileGroupAnalysisDocuments.pile.designedBy;
                
            }
            catch (Exception ex)
            {
                
            }
        }
        /// <summary>
        /// Compares the key's name with "Escape" and closes without going through OK, so edits in
        /// the boxes are dropped.
        /// </summary>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                //stores the key pressed
                string test = e.Key.ToString();
                if (test == "Escape")
                {
                    Close();

                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
        #region OK & CANCEL BUTTON EVENTS
        /// <summary>
        /// Writes all four boxes into the pile, then sets checkedit, and only then closes. If
        /// anything throws, the error box is shown and the window stays open; any fields already
        /// assigned stay in the pile.
        /// </summary>
        private void OK(object sender, RoutedEventArgs e)
        {
            try
            {
                m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;

                
                         m_PileGroupAnalysisDocuments.pile.jobID=job_id.Text;
                         m_PileGroupAnalysisDocuments.pile.pileID=pile_id.Text ;
                         m_PileGroupAnalysisDocuments.pile.jobdiscription=jobDiscription.Text ;
                         m_PileGroupAnalysisDocuments.pile.designedBy=designedBy.Text;

                        // Reached only after all four fields are assigned, so a true flag here
                        // means the whole write-back ran.
                        PileGroupAnalysisDocuments.checkedit = true;


            }
            catch
            {
                System.Windows.MessageBox.Show("Input fields are not in correct format", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            this.Close();

        }
        private void Cancel(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #endregion

        #region VALUES CHECK EVENT
        /// <summary>
        /// Lets through Tab, any NumPad0–NumPad9 key, and any key whose converter text starts with
        /// a character from '0' to '9'. Every other key is marked handled and so refused. Example:
        /// "NumPad7" contains "NumPad7" and passes, while A converts to text starting with 'A' and
        /// is refused.
        /// </summary>
        private void IntegerValue(object sender, System.Windows.Input.KeyEventArgs e)
        {
            string key = e.Key.ToString();
            if (key == "Tab")
            {
                return;
            }
            for (int i = 0; i < 10; ++i)
            {
                if (key.Contains("NumPad" + i))
                {
                    return;
                }
            }
            KeyConverter keyConverter = new KeyConverter();
            char keyvalue = keyConverter.ConvertToString(e.Key)[0];
            if (keyvalue >= '0' && keyvalue <= '9')
            {
                return;
            }
            e.Handled = true;

        }
        /// <summary>
        /// Key filter for decimals. Here the decimal-count checks come before the Tab test; once
        /// checkDigitsAfterDecimal returns 3, every key but Tab is refused.
        /// </summary>
        private void FloatValue(object sender, System.Windows.Input.KeyEventArgs e)
        {
           
            string key = e.Key.ToString();
            int periods = Validations.countdecimal(sender as System.Windows.Controls.TextBox);
            if (periods >= 1)
            {
                int decimals = Validations.checkDigitsAfterDecimal(sender as System.Windows.Controls.TextBox);
                if (decimals == 3 && key != "Tab")
                {
                    e.Handled = true;
                    return;
                }
            }
             // Once the box already holds a period, a second Decimal or OemPeriod key is refused,
             // so at most one period can be typed.
             if (periods >= 1)
                {
                    if (key == "Decimal" || key == "OemPeriod")
                    {
                        e.Handled = true;
                        return;
                    }
                }
                if (key == "Tab")
                {
                    return;
                }

                // The keypad decimal key only gets this far when the box has no period yet,
                // because of the check above.
                if (key == "Decimal")
                {
                    return;
                }
                for (int i = 0; i < 10; ++i)
                {
                    if (key.Contains("NumPad" + i))
                    {
                        return;
                    }
                }
                KeyConverter keyConverter = new KeyConverter();
                char keyvalue = keyConverter.ConvertToString(e.Key)[0];
                if (keyvalue >= '0' && keyvalue <= '9')
                {
                    return;
                }
                // The main keyboard's period passes; a second one was refused above.
                if (key == "OemPeriod")
                {
                    return;
                }
                e.Handled = true;
        }
        #endregion


        private void job_id_LostFocus(object sender, RoutedEventArgs e)
        {
            // Passes this box and the job ID stored so far to focusCalled and overwrites checkedit
            // with the result. The other three handlers do the same for their own field.
            PileGroupAnalysisDocuments.checkedit = Validations.focusCalled(sender as System.Windows.Controls.TextBox, m_PileGroupAnalysisDocuments.pile.jobID);

        }


        private void pile_id_LostFocus(object sender, RoutedEventArgs e)
        {
            PileGroupAnalysisDocuments.checkedit = Validations.focusCalled(sender as System.Windows.Controls.TextBox, m_PileGroupAnalysisDocuments.pile.pileID);

        }

        private void jobDiscription_LostFocus(object sender, RoutedEventArgs e)
        {
            PileGroupAnalysisDocuments.checkedit = Validations.focusCalled(sender as System.Windows.Controls.TextBox, m_PileGroupAnalysisDocuments.pile.jobdiscription);

        }

        private void designedBy_LostFocus(object sender, RoutedEventArgs e)
        {
            PileGroupAnalysisDocuments.checkedit = Validations.focusCalled(sender as System.Windows.Controls.TextBox, m_PileGroupAnalysisDocuments.pile.designedBy);

        }
    }
        
}
