using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    /// <summary>
    /// Base class for all executable actions.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    [KnownType(typeof(LicenseExceptionAction))]
    [KnownType(typeof(LogAction))]
    [KnownType(typeof(QueryUpdateAction))]
    [KnownType(typeof(AlertAction))]
    public class ExecutableAction
    {}
    /// <summary>
    /// Defines a smartfilter alert action that can be used to send an email and notification center alert.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AlertAction:ExecutableAction
    {
        /// <summary>
        /// The hits threshold for the alert.
        /// </summary>
        [DataMember(Order=0)]
        public int HitsThreshold;

        /// <summary>
        /// The time interval.
        /// </summary>
        [DataMember(Order=1)]
        public HitsTimeInterval TimeInterval;

        /// <summary>
        /// The breacher message.
        /// </summary>
        [DataMember(Order=1)]
        public string BreacherMessage;

        /// <summary>
        /// The administrator message.
        /// </summary>
        [DataMember(Order=2)]
        public string AdministratorMessage;

        /// <summary>
        /// The administrators emails.
        /// </summary>
        [DataMember(Order=3)]
        public List<string> AdministratorsEmails;

        /// <summary>
        /// A boolean, indicating if the message should be shown in the Notification Center.
        /// </summary>
        [DataMember(Order=4)]
        public bool SendNotificationCenterAlert;
    }
    /// <summary>
    /// Defines a smartfilter action that will ensure the captured URL is logged (if reporting is activated).
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class LogAction:ExecutableAction
    {
        /// <summary>
        /// A bool, indicating if the full URL should be logged.
        /// </summary>
        [DataMember]
        public bool LogFullUrl;
    }
    /// <summary>
    /// Defines a smartfilter action that allows URL modification.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class QueryUpdateAction:ExecutableAction
    {
        /// <summary>
        /// The parameter name.
        /// </summary>
        [DataMember(Order=0)]
        public string ParameterName;

        /// <summary>
        /// The parameter value.
        /// </summary>
        [DataMember(Order=1)]
        public string ParameterValue;
    }
    /// <summary>
    /// Defines a smartfilter action that can be used to capture a License Exceeded exception.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class LicenseExceptionAction:ExecutableAction
    {}
}
