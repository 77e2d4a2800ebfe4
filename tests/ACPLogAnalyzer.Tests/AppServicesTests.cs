/*
 * Tests the version check, installer removal and registry reading against temp files and a real
 * registry key. The version check is pointed at file URIs by reassigning VersionCheckUrl for each
 * case.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace ACPLogAnalyzer.Tests {
    public class AppServicesTests {
        /// <summary>
        /// WebClient reads a file URI like a web address, so the check takes the file's text as the
        /// published version.
        /// </summary>
        private static bool UpdateAvailableFor( string versionText ) {
            string path = Path.GetTempFileName();
            File.WriteAllText( path, versionText );
            Properties.Settings.Default.VersionCheckUrl = new Uri( path ).AbsoluteUri;
            AppVersionChecker checker = new AppVersionChecker();
            checker.CheckForUpdate();
            File.Delete( path );
            return checker.IsUpdateAvailable;
        }

        [Fact]
        public void OnlyANewerPublishedVersionIsAnUpdate() {
            Version running = new AppVersionChecker().CurrentVersion;

            // Major plus one with a trailing newline is newer once trimmed. The same version, text
            // that is not a version and an unreadable location all give no update.
            Assert.True( UpdateAvailableFor( ( running.Major + 1 ) + ".2\n" ));
            Assert.False( UpdateAvailableFor( running.ToString() ));
            Assert.False( UpdateAvailableFor( "not a version" ));
            Properties.Settings.Default.VersionCheckUrl = new Uri( Path.Combine( Path.GetTempPath(), "no-such-folder", "version.txt" )).AbsoluteUri;
            AppVersionChecker unreadable = new AppVersionChecker();
            unreadable.CheckForUpdate();
            Assert.False( unreadable.IsUpdateAvailable );
        }

        [Fact]
        public void RemoveInstallerDeletesTheDownloadedInstaller() {
            AppVersionChecker checker = new AppVersionChecker();
            File.WriteAllText( checker.InstallerPath, "installer" );

            checker.RemoveInstaller();

            Assert.False( File.Exists( checker.InstallerPath ));
        }

        [Fact]
        public void ReadRegistryReadsACPFoldersAndLeavesThemEmptyWithoutTheKey() {
            AppSettings missing = new AppSettings();
            missing.ReadRegistry();
            Assert.Equal( new[] { "", "" }, new[] { missing.DocRoot, missing.LogDir } );

            // The key is created under HKEY_LOCAL_MACHINE, and the finally removes its whole tree.
            // The first part of the test therefore holds only where the key is absent beforehand.
            using ( RegistryKey key = Registry.LocalMachine.CreateSubKey( @"Software\Denny\ACP" )) {
                key.SetValue( "DocRoot", "/acp/docs" );
                key.SetValue( "LogDir", "/acp/logs" );
            }
            try {
                AppSettings settings = new AppSettings();
                settings.ReadRegistry();
                Assert.Equal( new[] { "/acp/docs", "/acp/logs" }, new[] { settings.DocRoot, settings.LogDir } );
            } finally {
                Registry.LocalMachine.DeleteSubKeyTree( @"Software\Denny\ACP" );
            }
        }
    }
}
