/*
 * A help window; the click handler of its close button just closes it.
 */
using System.Windows;

namespace ACPLogAnalyzer {
    /// <summary>
    /// Interaction logic for Help.xaml
    /// </summary>
    public partial class Help : Window {
        public Help() {
            InitializeComponent();
        }

        private void buttonClose_Click( object sender, RoutedEventArgs e ) {
            this.Close();
        }
    }
}
