/*
 * Logging configuration made of a LoggingStatus plus two parallel sets of filters. One set
 * excludes entities, categories and domains from logging, and the other selects those for which
 * full URLs are recorded.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class LoggingOptions
    {
        [DataMember]
        public LoggingStatus Status { get; set; }

        [DataMember]
        public IEnumerable<LoggingEntity> ExcludedEntities { get; set; }

        [DataMember]
        public IEnumerable<string> ExcludedCategories { get; set; }

        [DataMember]
        public IEnumerable<string> ExcludedDomains { get; set; }

        /// <summary>
        /// The FullUrl lists match the Excluded lists member for member: LoggingEntity items,
        /// category strings, then domain strings.
        /// </summary>
        [DataMember]
        public IEnumerable<LoggingEntity> FullUrlEntities { get; set; }

        [DataMember]
        public IEnumerable<string> FullUrlCategories { get; set; }

        [DataMember]
        public IEnumerable<string> FullUrlDomains { get; set; }
    }
}
