namespace WebMon.Upgrade.ConvertV2013SR1ToV2015 {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("WebMon.Upgrade.ConvertV2013SR1ToV2015.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Looks up the message sent to the administrators when a bandwidth alert is raised.
        /// </summary>
        internal static string BandwidthAlertAdministratorMessage {
            get {
                return ResourceManager.GetString("BandwidthAlertAdministratorMessage");
            }
        }
    }
}
