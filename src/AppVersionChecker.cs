using System;
using System.IO;
using System.Net;
using System.Reflection;

namespace ACPLogAnalyzer {
    /// <summary>
    /// Compares the running version with the newest one published at VersionCheckUrl, and fetches
    /// the installer from UpdateDownloadUrl into the temp folder.
    /// </summary>
    class AppVersionChecker {
        public bool IsUpdateAvailable { get; private set; }
        public Version LatestVersion { get; private set; }

        public Version CurrentVersion {
            get { return Assembly.GetExecutingAssembly().GetName().Version; }
        }

        public string InstallerPath {
            get {
                return Path.Combine( Path.GetTempPath(),
                    Path.GetFileName( new Uri( Properties.Settings.Default.UpdateDownloadUrl ).LocalPath ));
            }
        }

        /// <summary>
        /// Any failure, such as no network or text that is not a version number, means no update.
        /// </summary>
        public void CheckForUpdate() {
            IsUpdateAvailable = false;
            try {
                using ( WebClient client = new WebClient() ) {
                    LatestVersion = new Version( client.DownloadString( Properties.Settings.Default.VersionCheckUrl ).Trim() );
                }
                IsUpdateAvailable = LatestVersion > CurrentVersion;
            } catch { }
        }

        public void DownloadInstaller() {
            using ( WebClient client = new WebClient() ) {
                client.DownloadFile( Properties.Settings.Default.UpdateDownloadUrl, InstallerPath );
            }
        }

        public void RemoveInstaller() {
            try {
                if ( File.Exists( InstallerPath ))
                    File.Delete( InstallerPath );
            } catch { }
        }
    }
}
