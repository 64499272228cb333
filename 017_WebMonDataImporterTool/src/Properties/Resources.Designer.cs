namespace WebMonDataImporterTool.Properties {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("WebMonDataImporterTool.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string ExitConfirmation {
            get {
                return ResourceManager.GetString("ExitConfirmation", resourceCulture);
            }
        }

        internal static string ExitConfirmationImportInProgress {
            get {
                return ResourceManager.GetString("ExitConfirmationImportInProgress", resourceCulture);
            }
        }

        internal static string GenericError {
            get {
                return ResourceManager.GetString("GenericError", resourceCulture);
            }
        }

        internal static string ImportCompletedOkInfo {
            get {
                return ResourceManager.GetString("ImportCompletedOkInfo", resourceCulture);
            }
        }

        internal static string ImportCompletedOkTitle {
            get {
                return ResourceManager.GetString("ImportCompletedOkTitle", resourceCulture);
            }
        }

        internal static string ImportFailedInfo {
            get {
                return ResourceManager.GetString("ImportFailedInfo", resourceCulture);
            }
        }

        internal static string ImportFailedTitle {
            get {
                return ResourceManager.GetString("ImportFailedTitle", resourceCulture);
            }
        }

        internal static string ImportNotLatestDBVersion {
            get {
                return ResourceManager.GetString("ImportNotLatestDBVersion", resourceCulture);
            }
        }

        internal static string NotMatchDBVersion {
            get {
                return ResourceManager.GetString("NotMatchDBVersion", resourceCulture);
            }
        }

        internal static string NotSupportedDBVersion {
            get {
                return ResourceManager.GetString("NotSupportedDBVersion", resourceCulture);
            }
        }

        internal static string ServiceConnectionError {
            get {
                return ResourceManager.GetString("ServiceConnectionError", resourceCulture);
            }
        }

        internal static string SourceDbIsDestinationDB {
            get {
                return ResourceManager.GetString("SourceDbIsDestinationDB", resourceCulture);
            }
        }

        internal static string StatusCanceled {
            get {
                return ResourceManager.GetString("StatusCanceled", resourceCulture);
            }
        }

        internal static string StatusErrorOccurred {
            get {
                return ResourceManager.GetString("StatusErrorOccurred", resourceCulture);
            }
        }

        internal static string StatusFinished {
            get {
                return ResourceManager.GetString("StatusFinished", resourceCulture);
            }
        }

        internal static string StatusInProgress {
            get {
                return ResourceManager.GetString("StatusInProgress", resourceCulture);
            }
        }

        internal static string StatusNotStarted {
            get {
                return ResourceManager.GetString("StatusNotStarted", resourceCulture);
            }
        }

        internal static string UpdateSurfTime {
            get {
                return ResourceManager.GetString("UpdateSurfTime", resourceCulture);
            }
        }

        internal static string UpgradeCompletedOkInfo {
            get {
                return ResourceManager.GetString("UpgradeCompletedOkInfo", resourceCulture);
            }
        }

        internal static string UpgradeCompletedOkTitle {
            get {
                return ResourceManager.GetString("UpgradeCompletedOkTitle", resourceCulture);
            }
        }

        internal static string UpgradeFailedTitle {
            get {
                return ResourceManager.GetString("UpgradeFailedTitle", resourceCulture);
            }
        }

        internal static string UpgradeNotLatestDBVersion {
            get {
                return ResourceManager.GetString("UpgradeNotLatestDBVersion", resourceCulture);
            }
        }

        internal static string WebMon11DatabaseNotFound {
            get {
                return ResourceManager.GetString("WebMon11DatabaseNotFound", resourceCulture);
            }
        }

        internal static string WebMon2015DatabaseNotFound {
            get {
                return ResourceManager.GetString("WebMon2015DatabaseNotFound", resourceCulture);
            }
        }

        internal static string WebMonDatabaseNotFound {
            get {
                return ResourceManager.GetString("WebMonDatabaseNotFound", resourceCulture);
            }
        }

        internal static string WebMonImporter {
            get {
                return ResourceManager.GetString("WebMonImporter", resourceCulture);
            }
        }

        internal static string WebMonInvalidFbConnectionData {
            get {
                return ResourceManager.GetString("WebMonInvalidFbConnectionData", resourceCulture);
            }
        }

        internal static string WebMonInvalidSqlConnectionData {
            get {
                return ResourceManager.GetString("WebMonInvalidSqlConnectionData", resourceCulture);
            }
        }

        internal static string WebMonInvalidSqlDatabaseName {
            get {
                return ResourceManager.GetString("WebMonInvalidSqlDatabaseName", resourceCulture);
            }
        }

        internal static string WebMonLoginFailed {
            get {
                return ResourceManager.GetString("WebMonLoginFailed", resourceCulture);
            }
        }

        internal static string WebMonTestingSqlSettings {
            get {
                return ResourceManager.GetString("WebMonTestingSqlSettings", resourceCulture);
            }
        }
    }
}
