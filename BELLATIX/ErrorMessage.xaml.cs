/*
 * Shows a message in a window and closes it from the OK button or the Escape key; the constructor
 * places the text in the msgText label.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

namespace BELLATIX
{
    /// <summary>
    /// Interaction logic for ErrorMessage.xaml
    /// </summary>
    public partial class ErrorMessage : Window
    {
        PileGroupAnalysisDocuments m_PileGroupAnalysisDocuments;

        #region Constructor
        public ErrorMessage(string message)
        {
            // InitializeComponent builds the named XAML elements, so it must run before msgText is
            // set.
            InitializeComponent();

            m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;

            this.msgText.Content = message;
        }
        #endregion

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // The key is compared by its enum name, so only Escape closes the window and every
                // other key is ignored.
                string keyVal = e.Key.ToString();

                switch (keyVal)
                {

                    case "Escape":
                        this.Close();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {
            }
            
        }
    }
}
