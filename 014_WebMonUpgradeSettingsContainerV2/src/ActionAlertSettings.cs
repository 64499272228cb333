/*
 * Data-contract classes that describe an action alert rule and its bandwidth figures, all
 * serialized under one shared XML namespace. ActionAlertSettings holds the rule itself and nests
 * an AlertBandwidth and a list of ContentType entries. Both AlertBandwidth and ActionAlertSettings
 * override ToString for compact text output.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;


namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public class AlertBandwidth
    {
		
        [DataMember]
        public System.Nullable<long> BytesDownloaded;
       
        [DataMember]
        public System.Nullable<long> BytesUploaded;
     
        [DataMember]
        public System.Nullable<long> BytesTotal;
		
		/// <summary>
		/// Unset counters print as 0 through GetValueOrDefault, so null and zero look the same
		/// here; for example, a null BytesDownloaded prints "BytesDownloaded: 0".
		/// </summary>
		public override string ToString()
		{
			return String.Format("BytesDownloaded: {0}, BytesUploaded: {1}, BytesTotal: {2}",
				BytesDownloaded.GetValueOrDefault(),
				BytesUploaded.GetValueOrDefault(),
				BytesTotal.GetValueOrDefault()
				
				);
		}

    }
	
    [DataContract(Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public class ContentType
    {
		
        [DataMember]
        public Int32 Id;
       
        [DataMember]
        public string Name;
    }


    [DataContract(Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public class ActionAlertSettings
    {
		
        [DataMember]
        public string Name;
       
        [DataMember]
        public Int32 Id;
      
        [DataMember]
        public PriorityType Priority;
      
        [DataMember]
        public List<UserEntity> ExcludedUsers;

        [DataMember]
        public AlertMonitoringType MonitoringType;

        [DataMember]
        public TimeIntervalType TimeIntervalType;

        [DataMember]
        public bool AlertUser;

        [DataMember]
        public string AlertUserMessage;
   
        [DataMember]
        public List<string> AlertEmailAddresses;

        [DataMember]
        public string AlertMessage;

        [DataMember]
        public bool Enabled;

        [DataMember]
        public ActionAlertType AlertType;
       
        [DataMember]
        public List<string> Categories;

        [DataMember]
        public List<ContentType> ContentTypes;

        /// <summary>
        /// The three counters are nullable, so an alert can leave any of them unset instead of
        /// holding zero.
        /// </summary>
        [DataMember]
        public System.Nullable<long> BlockedCount;

        [DataMember]
        public System.Nullable<long> AccessedCount;

        [DataMember]
        public System.Nullable<long> WarnedAndProceededAnywayCount;

        [DataMember]
        public AlertBandwidth Bandwidth;
        
        /// <summary>
        /// This may be null for alerts that carry no security alert type.
        /// </summary>
        [DataMember]
        public SecurityAlertType? SecurityAlertType;

		/// <summary>
		/// Only the identity and timing fields are printed; lists, counters and bandwidth are left
		/// out of the text.
		/// </summary>
		public override string ToString()
		{
			return String.Format("Id: {0}, Name: {1}, MonitoringType: {2}, TimeIntervalType: {3}", 
			    Id, 
			    Name,
				MonitoringType,
				TimeIntervalType
				);
		}

    }
}
