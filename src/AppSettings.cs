using System;
using Microsoft.Win32;

namespace ACPLogAnalyzer {
    /// <summary>
    /// ACP's own folders, read from the registry key that ACP keeps its settings under.
    /// </summary>
    class AppSettings {
        public AppSettings() {
            DocRoot = "";
            LogDir = "";
        }

        public string DocRoot { get; private set; }
        public string LogDir { get; private set; }

        /// <summary>
        /// Reads HKEY_LOCAL_MACHINE\Software\Denny\ACP without writing to it. A missing key or
        /// value leaves the property empty.
        /// </summary>
        public void ReadRegistry() {
            try {
                using ( RegistryKey key = Registry.LocalMachine.OpenSubKey( @"Software\Denny\ACP", false )) {
                    if ( key == null )
                        return;
                    DocRoot = Convert.ToString( key.GetValue( "DocRoot", "" ));
                    LogDir = Convert.ToString( key.GetValue( "LogDir", "" ));
                }
            } catch { }
        }
    }
}
