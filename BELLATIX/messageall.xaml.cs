using System;
using System.Windows;
using System.Windows.Controls;


namespace BELLATIX
{
    /// <summary>
    /// Message dialog with Yes, No and Cancel buttons.
    /// </summary>
    public partial class messageall : Window
    {
        /// <summary>
        /// 1 = Yes, 2 = No or OK, 3 = Cancel. It stays 0 when the window is closed with Escape or
        /// the title bar, so callers must treat 0 as no choice.
        /// </summary>
        public int result;

        #region overloaded constructor messageall (messange length 1)string message
        /// <summary>
        /// Overloaded Constructor with message length 1 
        /// </summary>
        /// <param name="message"></param>
        public messageall(String message)
        {
            InitializeComponent();
            msgLabel.Content = message;
        }
        #endregion

        #region overloaded constructor messageall (messange length 2, only an OK button visible)string message1, string message2
        /// <summary>
        /// Overloaded Constructor with message length 2
        /// </summary>
        /// <param name="message1"></param>
        /// <param name="message2"></param>
        public messageall(String message1, String message2)
        {
            InitializeComponent();
            msgLabel.Content = message1;
            msgLabe2.Content = message2;
            // The two-line form shows only the No button, relabelled OK, so a click on it still
            // reports 2.
            btnYes.Visibility = Visibility.Hidden;
            btnCancel.Visibility = Visibility.Hidden;
            btnNo.Content = "OK";
        }
        #endregion

        #region void btnYes_Click(object sender, RoutedEventArgs e)
        /// <summary>
        /// btnYes Click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            result = 1;
            this.Close();
        }
        #endregion

        #region void btnNo_Click(object sender, RoutedEventArgs e)
        /// <summary>
        /// btnNo_Click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            result = 2;
            this.Close();
        }
        #endregion

        /// <summary>
        /// Read this after the dialog closes to get the button that was clicked.
        /// </summary>
        public int whichBtnClick()
        {
            return result;
        }

        #region void Window_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        /// <summary>
        /// Window_KeyUp event to close the window while keyboard hit Escape.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
         {
             try
             {
                 String storeKeyEvent = e.Key.ToString();
                // Escape closes the window without setting result, so it reads as 0.
                if (storeKeyEvent == "Escape")
                {
                    Close();
                }
            }
            catch (Exception)
            {
 
            }
        }
        #endregion

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            result = 3;
            this.Close();
        }
    }
}
