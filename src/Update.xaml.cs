/*
 * Shows the state an AppVersionChecker already holds, so CheckForUpdate should run before this
 * window is made. Otherwise the newest version reads unknown and downloading stays off.
 */
using System;
using System.Windows;

namespace ACPLogAnalyzer {
    /// <summary>
    /// Interaction logic for Update.xaml: shows the result of a version check and, when a newer
    /// version is out, downloads its installer and starts it.
    /// </summary>
    public partial class Update : Window {
        private AppVersionChecker m_checker;

        internal Update( AppVersionChecker checker ) {
            InitializeComponent();
            m_checker = checker;
            textBlockCurrentVersion.Text = "Running version: " + checker.CurrentVersion.ToString();
            textBlockLatestVersion.Text = "Newest version: " + ( checker.LatestVersion == null ? "unknown" : checker.LatestVersion.ToString() );
            textBlockStatus.Text = checker.IsUpdateAvailable ? "An update is available." : "No update is available.";
            // Downloading is offered only when the check found a newer version.
            buttonDownload.IsEnabled = checker.IsUpdateAvailable;
        }

        /// <summary>
        /// Downloads the installer to the temp folder, starts it and closes. Any failure is shown
        /// in a message box and the window stays open.
        /// </summary>
        private void buttonDownload_Click( object sender, RoutedEventArgs e ) {
            try {
                m_checker.DownloadInstaller();
                System.Diagnostics.Process.Start( new System.Diagnostics.ProcessStartInfo( m_checker.InstallerPath ));
                this.Close();
            } catch ( Exception err ) {
                MessageBox.Show( err.Message, "Error Downloading Update" );
            }
        }

        private void buttonClose_Click( object sender, RoutedEventArgs e ) {
            this.Close();
        }
    }
}
