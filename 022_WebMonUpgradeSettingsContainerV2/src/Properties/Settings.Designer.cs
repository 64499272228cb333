namespace WebMon.Upgrade.SettingsContainerV2015.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data\\DatabaseSettings.xml")]
        public string DatabaseSettingsFile {
            get {
                return ((string)(this["DatabaseSettingsFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data\\Licensing.xml")]
        public string LicenseKeyFile {
            get {
                return ((string)(this["LicenseKeyFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data\\AuthorizationSettings.xml")]
        public string AuthorizationSettingsFile {
            get {
                return ((string)(this["AuthorizationSettingsFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data\\AutoUpdateSettings.xml")]
        public string AutoUpdateSettingsFile {
            get {
                return ((string)(this["AutoUpdateSettingsFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data\\SecurityEnginesSettings.xml")]
        public string SecurityEnginesSettingsFile {
            get {
                return ((string)(this["SecurityEnginesSettingsFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data\\SearchSettingsData.xml")]
        public string SearchSettingsDataFile {
            get {
                return ((string)(this["SearchSettingsDataFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data\\NotificationsSettingsData.xml")]
        public string NotificationsSettingsDataFile {
            get {
                return ((string)(this["NotificationsSettingsDataFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data\\FilterRules.xml")]
        public string FilterRulesFile {
            get {
                return ((string)(this["FilterRulesFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data\\RemoteRules.xml")]
        public string RemoteRulesFile {
            get {
                return ((string)(this["RemoteRulesFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Interface\\App_Data\\ProxyConfig.xml")]
        public string ProxyConfigurationFile {
            get {
                return ((string)(this["ProxyConfigurationFile"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data\\MiscellaneousSettings.xml")]
        public string MiscellaneousSettingsFile {
            get {
                return ((string)(this["MiscellaneousSettingsFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data\\ActivityLoggingSettings.xml")]
        public string ActivityLoggingFile {
            get {
                return ((string)(this["ActivityLoggingFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data\\ProxyConfig.xml")]
        public string NewProxyConfigurationFile {
            get {
                return ((string)(this["NewProxyConfigurationFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data\\Reports.xml")]
        public string CustomReportEntriesFileName {
            get {
                return ((string)(this["CustomReportEntriesFileName"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data\\AgentListenerSettings.xml")]
        public string AgentListenerSettingsFile {
            get {
                return ((string)(this["AgentListenerSettingsFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data\\CustomFileTypes.xml")]
        public string CustomFileTypesFileName {
            get {
                return ((string)(this["CustomFileTypesFileName"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data\\AgentsInfoData.xml")]
        public string AgentsInfoDataFileName {
            get {
                return ((string)(this["AgentsInfoDataFileName"]));
            }
        }
    }
}
