namespace WebMon.Upgrade.SettingsContainerV11 {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("WebMon.Upgrade.SettingsContainerV11.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static string FileName_SiteCategoryGroups {
            get {
                return ResourceManager.GetString("FileName_SiteCategoryGroups", resourceCulture);
            }
        }
        
        internal static string FileName_SiteCategoryMapping {
            get {
                return ResourceManager.GetString("FileName_SiteCategoryMapping", resourceCulture);
            }
        }
    }
}
