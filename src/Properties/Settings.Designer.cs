namespace ACPLogAnalyzer.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Average_FWHM {
            get {
                return ((bool)(this["Average_FWHM"]));
            }
            set {
                this["Average_FWHM"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Ignore_Logs_With_Zero_Targets {
            get {
                return ((bool)(this["Ignore_Logs_With_Zero_Targets"]));
            }
            set {
                this["Ignore_Logs_With_Zero_Targets"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Show_Report_Summary {
            get {
                return ((bool)(this["Show_Report_Summary"]));
            }
            set {
                this["Show_Report_Summary"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Show_Report_Summary_At_Bottom {
            get {
                return ((bool)(this["Show_Report_Summary_At_Bottom"]));
            }
            set {
                this["Show_Report_Summary_At_Bottom"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Ignore_Targets_With_Zero_Completed_Exposures {
            get {
                return ((bool)(this["Ignore_Targets_With_Zero_Completed_Exposures"]));
            }
            set {
                this["Ignore_Targets_With_Zero_Completed_Exposures"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Show_Log_Name {
            get {
                return ((bool)(this["Show_Log_Name"]));
            }
            set {
                this["Show_Log_Name"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Show_Start_Date {
            get {
                return ((bool)(this["Show_Start_Date"]));
            }
            set {
                this["Show_Start_Date"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Show_End_Date {
            get {
                return ((bool)(this["Show_End_Date"]));
            }
            set {
                this["Show_End_Date"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Successful_Plate_Solves {
            get {
                return ((bool)(this["Successful_Plate_Solves"]));
            }
            set {
                this["Successful_Plate_Solves"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Average_Pointing_Error_Slew {
            get {
                return ((bool)(this["Average_Pointing_Error_Slew"]));
            }
            set {
                this["Average_Pointing_Error_Slew"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Successful_AutoFocus {
            get {
                return ((bool)(this["Successful_AutoFocus"]));
            }
            set {
                this["Successful_AutoFocus"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UnSuccessful_AutoFocus {
            get {
                return ((bool)(this["UnSuccessful_AutoFocus"]));
            }
            set {
                this["UnSuccessful_AutoFocus"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UnSuccessful_Plate_Solves {
            get {
                return ((bool)(this["UnSuccessful_Plate_Solves"]));
            }
            set {
                this["UnSuccessful_Plate_Solves"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Script_Errors {
            get {
                return ((bool)(this["Script_Errors"]));
            }
            set {
                this["Script_Errors"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Script_Aborts {
            get {
                return ((bool)(this["Script_Aborts"]));
            }
            set {
                this["Script_Aborts"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Average_Auto_Focus_Time {
            get {
                return ((bool)(this["Average_Auto_Focus_Time"]));
            }
            set {
                this["Average_Auto_Focus_Time"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.astro-tools.example/astro/acpLogAnalyzerHelp.html")]
        public string HelpTextUrl {
            get {
                return ((string)(this["HelpTextUrl"]));
            }
            set {
                this["HelpTextUrl"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Average_Pointing_Error_Center {
            get {
                return ((bool)(this["Average_Pointing_Error_Center"]));
            }
            set {
                this["Average_Pointing_Error_Center"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Average_FWHM_Overall {
            get {
                return ((bool)(this["Average_FWHM_Overall"]));
            }
            set {
                this["Average_FWHM_Overall"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Average_Pointing_Error_Slew_Overall {
            get {
                return ((bool)(this["Average_Pointing_Error_Slew_Overall"]));
            }
            set {
                this["Average_Pointing_Error_Slew_Overall"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Average_Pointing_Error_Center_Overall {
            get {
                return ((bool)(this["Average_Pointing_Error_Center_Overall"]));
            }
            set {
                this["Average_Pointing_Error_Center_Overall"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Average_Auto_Focus_Time_Overall {
            get {
                return ((bool)(this["Average_Auto_Focus_Time_Overall"]));
            }
            set {
                this["Average_Auto_Focus_Time_Overall"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Successful_AutoFocus_Overall {
            get {
                return ((bool)(this["Successful_AutoFocus_Overall"]));
            }
            set {
                this["Successful_AutoFocus_Overall"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UnSuccessful_AutoFocus_Overall {
            get {
                return ((bool)(this["UnSuccessful_AutoFocus_Overall"]));
            }
            set {
                this["UnSuccessful_AutoFocus_Overall"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Successful_Plate_Solves_Overall {
            get {
                return ((bool)(this["Successful_Plate_Solves_Overall"]));
            }
            set {
                this["Successful_Plate_Solves_Overall"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UnSuccessful_Plate_Solves_Overall {
            get {
                return ((bool)(this["UnSuccessful_Plate_Solves_Overall"]));
            }
            set {
                this["UnSuccessful_Plate_Solves_Overall"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Show_Total_Logs_Parsed {
            get {
                return ((bool)(this["Show_Total_Logs_Parsed"]));
            }
            set {
                this["Show_Total_Logs_Parsed"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Show_Total_Targets {
            get {
                return ((bool)(this["Show_Total_Targets"]));
            }
            set {
                this["Show_Total_Targets"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Show_Total_Image_Count {
            get {
                return ((bool)(this["Show_Total_Image_Count"]));
            }
            set {
                this["Show_Total_Image_Count"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Show_Target_Details {
            get {
                return ((bool)(this["Show_Target_Details"]));
            }
            set {
                this["Show_Target_Details"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Show_Target_Name {
            get {
                return ((bool)(this["Show_Target_Name"]));
            }
            set {
                this["Show_Target_Name"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Show_Completed_Exposure_Details {
            get {
                return ((bool)(this["Show_Completed_Exposure_Details"]));
            }
            set {
                this["Show_Completed_Exposure_Details"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Show_Total_Imaging_Time_Per_Target {
            get {
                return ((bool)(this["Show_Total_Imaging_Time_Per_Target"]));
            }
            set {
                this["Show_Total_Imaging_Time_Per_Target"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsFirstRun {
            get {
                return ((bool)(this["IsFirstRun"]));
            }
            set {
                this["IsFirstRun"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Sort_By_Date_Asc {
            get {
                return ((bool)(this["Sort_By_Date_Asc"]));
            }
            set {
                this["Sort_By_Date_Asc"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Sort_By_Date {
            get {
                return ((bool)(this["Sort_By_Date"]));
            }
            set {
                this["Sort_By_Date"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Average_Guider_StartUp_Time {
            get {
                return ((bool)(this["Average_Guider_StartUp_Time"]));
            }
            set {
                this["Average_Guider_StartUp_Time"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Average_Guider_StartUp_Time_Overall {
            get {
                return ((bool)(this["Average_Guider_StartUp_Time_Overall"]));
            }
            set {
                this["Average_Guider_StartUp_Time_Overall"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Average_Guider_Settle_Time {
            get {
                return ((bool)(this["Average_Guider_Settle_Time"]));
            }
            set {
                this["Average_Guider_Settle_Time"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Average_Guider_Settle_Time_Overall {
            get {
                return ((bool)(this["Average_Guider_Settle_Time_Overall"]));
            }
            set {
                this["Average_Guider_Settle_Time_Overall"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Average_Filter_Change_Time {
            get {
                return ((bool)(this["Average_Filter_Change_Time"]));
            }
            set {
                this["Average_Filter_Change_Time"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Average_Filter_Change_Time_Overall {
            get {
                return ((bool)(this["Average_Filter_Change_Time_Overall"]));
            }
            set {
                this["Average_Filter_Change_Time_Overall"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Average_Plate_Solve_Time {
            get {
                return ((bool)(this["Average_Plate_Solve_Time"]));
            }
            set {
                this["Average_Plate_Solve_Time"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Average_Plate_Solve_Time_Overall {
            get {
                return ((bool)(this["Average_Plate_Solve_Time_Overall"]));
            }
            set {
                this["Average_Plate_Solve_Time_Overall"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Average_Slew_Time_Targets {
            get {
                return ((bool)(this["Average_Slew_Time_Targets"]));
            }
            set {
                this["Average_Slew_Time_Targets"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Average_Slew_Time_Targets_Overall {
            get {
                return ((bool)(this["Average_Slew_Time_Targets_Overall"]));
            }
            set {
                this["Average_Slew_Time_Targets_Overall"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Runtime_Breakdown {
            get {
                return ((bool)(this["Runtime_Breakdown"]));
            }
            set {
                this["Runtime_Breakdown"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Runtime_Breakdown_Overall {
            get {
                return ((bool)(this["Runtime_Breakdown_Overall"]));
            }
            set {
                this["Runtime_Breakdown_Overall"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Show_Total_Guiding_Failures {
            get {
                return ((bool)(this["Show_Total_Guiding_Failures"]));
            }
            set {
                this["Show_Total_Guiding_Failures"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Show_Total_Guiding_Failures_Overall {
            get {
                return ((bool)(this["Show_Total_Guiding_Failures_Overall"]));
            }
            set {
                this["Show_Total_Guiding_Failures_Overall"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.astro-tools.example/astro/acpLogAnalyzerHelp.html?panel=config")]
        public string HelpTextConfigUrl {
            get {
                return ((string)(this["HelpTextConfigUrl"]));
            }
            set {
                this["HelpTextConfigUrl"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Show_Total_Guiding_Failures_Breakdown {
            get {
                return ((bool)(this["Show_Total_Guiding_Failures_Breakdown"]));
            }
            set {
                this["Show_Total_Guiding_Failures_Breakdown"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Show_Total_Guiding_Failures_Overall_Breakdown {
            get {
                return ((bool)(this["Show_Total_Guiding_Failures_Overall_Breakdown"]));
            }
            set {
                this["Show_Total_Guiding_Failures_Overall_Breakdown"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.astro-tools.example/astro/_files/ACPLogAnalyzer.txt")]
        public string VersionCheckUrl {
            get {
                return ((string)(this["VersionCheckUrl"]));
            }
            set {
                this["VersionCheckUrl"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.astro-tools.example/astro/_files/ACPLogAnalyzerSetup.msi")]
        public string UpdateDownloadUrl {
            get {
                return ((string)(this["UpdateDownloadUrl"]));
            }
            set {
                this["UpdateDownloadUrl"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AlwaysCheckForUpdates {
            get {
                return ((bool)(this["AlwaysCheckForUpdates"]));
            }
            set {
                this["AlwaysCheckForUpdates"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MostRecentSearchDir {
            get {
                return ((string)(this["MostRecentSearchDir"]));
            }
            set {
                this["MostRecentSearchDir"] = value;
            }
        }
    }
}
