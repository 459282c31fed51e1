/*
 * Shows a message text in a window that closes when its single button is clicked or Escape is
 * released, and returns nothing to the caller.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BELLATIX
{
	/// <summary>
	/// Interaction logic for Message.xaml
	/// </summary>
	public partial class Message : Window
	{
        private PileGroupAnalysisDocuments m_PileGroupAnalysisDocuments;

		public Message(string message)
		{
			this.InitializeComponent();
			
            this.msgLabel.Content = message;
		}

        /// <summary>
        /// Keys other than Escape are ignored; the key is matched by the name that Key.ToString()
        /// gives.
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

        private void btnNo_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close(); 
        }
	}
}
