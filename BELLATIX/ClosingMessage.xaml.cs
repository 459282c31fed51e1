/*
 * Shows a message in a window with Yes, No and Cancel buttons and records which button closed it
 * as a number that the caller reads afterwards. Each button handler sets the result before
 * closing, so the value is already in place once the window has closed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BELLATIX
{
    /// <summary>
    /// Interaction logic for ClosingMessage.xaml
    /// </summary>
    public partial class ClosingMessage : Window
    {
        /// <summary>
        /// Holds 1 for Yes, 2 for No and 3 for Cancel, and stays 0 if the window closes through
        /// Escape or any other way.
        /// </summary>
        public int result;
        public PileGroupAnalysisDocuments m_PileGroupAnalysisDocuments;

        public ClosingMessage(string message)
        {
            this.InitializeComponent();

            m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;
            msgLabel.Text = message;
        }

        private void btnYes_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.result = 1;
            this.Close();
        }

        private void btnNo_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.result = 2;
            this.Close();
        }

        public int whichBtnClick()
        {
            return this.result;
        }

        /// <summary>
        /// Escape closes the window without setting result, so the caller then reads 0.
        /// </summary>
        void Window_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                String key = e.Key.ToString();
                switch (key)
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

        private void btncancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.result = 3;
            this.Close();
        }
    }
}
