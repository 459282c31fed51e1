/*
 * Dialog window whose OK and Cancel buttons both just close it, without reading or storing any
 * value.
 */
using System.Windows;
using System.Windows.Controls;
namespace BELLATIX
{
    /// <summary>
    /// Interaction logic for OutputGraphics.xaml
    /// </summary>
    public partial class OutputGraphics : Window
    {

        public OutputGraphics()
        {
            InitializeComponent();
        }


        #region "Button Events"
        private void OK(object sender, RoutedEventArgs e)
        {

            this.Close();
        }

        private void Cancel(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
