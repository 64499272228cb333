namespace WebMon.Upgrade.SettingsContainerV2015
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Holds RoutingRule information.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class RoutingRule : GenericRule
    {
        #region Properties

        /// <summary>
        /// Routing destination for the rest.
        /// </summary>
        [DataMember]
        public RouteDestination RouteDestination { get; set; }

        #endregion
    }
}
