/*
 * Handles the window's Close and Help buttons: Close saves the shared user settings first, and
 * Help opens the help address held in those settings.
 */
using System;
using System.Windows;

namespace ACPLogAnalyzer
{
    /// <summary>
    /// Interaction logic for ConfigReport.xaml
    /// </summary>
    public partial class ConfigReport : Window
    {
        public ConfigReport()
        {
            InitializeComponent();
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            // Saves before closing so that in-memory setting changes are written out.
            Properties.Settings.Default.Save();
            this.Close();
        }

        private void buttonHelp_Click(object sender, RoutedEventArgs e)
        {
            // Throws UriFormatException if the stored string is not a valid absolute URI.
            System.Uri HelpUri = new Uri(Properties.Settings.Default.HelpTextConfigUrl);
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(HelpUri.AbsoluteUri));
        }
    }
}
