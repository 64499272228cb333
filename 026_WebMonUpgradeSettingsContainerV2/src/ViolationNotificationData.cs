using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ContentType
    {
        [DataMember]
        public int Id;
        [DataMember]
        public string Name;
    }

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class HitsThreshold
	{
		[DataMember]
		public ThresholdTimeInterval Interval;
		[DataMember]
		public int Count;
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class EmailNotificationData
	{
        /// <summary>
        /// This is the HTML notification message send to the violator
        /// </summary>
		[DataMember]
		public string Message = null;

        /// <summary>
        /// DescriptiveNameString of the violator
        /// </summary>
		[DataMember]
		public string Breacher = null;

        /// <summary>
        /// The protected URL that was hit by the breacher
        /// </summary>
        [DataMember]
        public string Url = null;


        /// <summary>
        /// The name of the violated policy - the one for which the notification is intended
        /// </summary>
        [DataMember]
        public string RuleName = null;

		[DataMember]
		public Recipient Recipient;

		[DataMember]
		public List<string> Emails = null;

		[DataMember]
		public HitsThreshold Hits;
	}
}
