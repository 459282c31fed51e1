/*
 * Defines a WPF window whose constructor only loads its markup-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace BELLATIX {
    public partial class ProgressReport : Window {
        public ProgressReport() {
            InitializeComponent();
        }
    }
}
