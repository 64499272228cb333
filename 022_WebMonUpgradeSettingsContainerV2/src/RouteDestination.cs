namespace WebMon.Upgrade.SettingsContainerV2015
{
    #region Namespaces
        
        using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// Holds parameters for routing destination.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class RouteDestination
    {
        #region Properties

        /// <summary>
        /// Destination host for routing
        /// </summary>
        [DataMember(Order = 1)]
        public string Host { get; set; }

        /// <summary>
        /// Destination port for routing.
        /// </summary>
        [DataMember(Order = 2)]
        public short Port { get; set; }

        #endregion
    }
}
