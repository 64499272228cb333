using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    /// <summary>
    /// A descendant of this class is used to specify filters on destination types.
    /// </summary>
    [KnownType(typeof(MaliciousWebsitesFilter))]
    [KnownType(typeof(DecomposedUrlFilter))]
    [KnownType(typeof(UrlDestinationFilter))]
    [KnownType(typeof(ApplicationCategoryFilter))]
    [KnownType(typeof(MultipleWebCategoriesFilter))]
    [KnownType(typeof(ApplicationFilter))]
    [KnownType(typeof(WebCategoryFilter))]
    [KnownType(typeof(ReputationIndexFilter))]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class DestinationFilter
    {
    }

    /// <summary>
    /// A class describing a URL destination filter.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class UrlDestinationFilter : DestinationFilter
    {
        /// <summary>
        /// Gets or sets the URL name.
        /// </summary>
        [DataMember(Order = 0)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether URL is excluded.
        /// </summary>
        [DataMember(Order = 1)]
        public bool IsExcluded { get; set; }
    }

    /// <summary>
    /// A collection of domains.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/", ItemName = "Domain")]
    public class DomainsList : System.Collections.ObjectModel.Collection<string>
    {
    }

    /// <summary>
    /// A collection of URL paths.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/", ItemName = "Path")]
    public class PathsList : System.Collections.ObjectModel.Collection<string>
    {
    }

    /// <summary>
    /// A collection of URL queries.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/", ItemName = "Query")]
    public class QueriesList : System.Collections.ObjectModel.Collection<string>
    {
    }

    /// <summary>
    /// A collection of URL schemes.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/", ItemName = "Scheme")]
    public class SchemesList : System.Collections.ObjectModel.Collection<string>
    {
    }

    /// <summary>
    /// A class describing a decomposed URL filter.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class DecomposedUrlFilter : DestinationFilter
    {
        /// <summary>
        /// Gets or sets the URL domains filter.
        /// </summary>
        /// <value>
        /// The list of URL domains.
        /// </value>
        [DataMember(Order = 0)]
        public DomainsList Domains { get; set; }

        /// <summary>
        /// Gets or sets the URL paths filter.
        /// </summary>
        /// <value>
        /// The list of URL paths.
        /// </value>
        [DataMember(Order = 1)]
        public PathsList Paths { get; set; }

        /// <summary>
        /// Gets or sets the URL queries filter.
        /// </summary>
        /// <value>
        /// The list of URL queries.
        /// </value>
        [DataMember(Order = 2)]
        public QueriesList Queries { get; set; }

        /// <summary>
        /// Gets or sets the URL schemes filter.
        /// </summary>
        /// <value>
        /// The list of URL schemes.
        /// </value>
        [DataMember(Order = 3)]
        public SchemesList Schemes { get; set; }
    }

    /// <summary>
    /// A class describing an application used as a destination filter.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ApplicationFilter : DestinationFilter
    {
        /// <summary>
        /// Gets or sets the data of the application that is used in the filter.
        /// </summary>
        [DataMember(Order = 0)]
        public Application ApplicationData { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the application used in the filter is excluded.
        /// </summary>
        [DataMember(Order = 1)]
        public bool IsExcluded { get; set; }
    }

    /// <summary>
    /// A class describing an application category used as a destination filter.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ApplicationCategoryFilter : DestinationFilter
    {
        /// <summary>
        /// Gets or sets the category name.
        /// </summary>
        [DataMember]
        public string Name { get; set; }
    }
        
    /// <summary>
    /// A class describing a web category used as a destination filter.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WebCategoryFilter : DestinationFilter
    {
        /// <summary>
        /// Gets or sets the web category information.
        /// </summary>
        [DataMember]
        public Category Category { get; set; }
    }

    /// <summary>
    /// A class describing multiple web categories used as a destination filter.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class MultipleWebCategoriesFilter : DestinationFilter
    {
        /// <summary>
        /// Gets or sets the list of web categories.
        /// </summary>
        [DataMember]
        public List<Category> Categories { get; set; }
    }

    /// <summary>
    /// A class describing a reputation index destination filter.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ReputationIndexFilter : DestinationFilter
    {
        /// <summary>
        /// Gets or sets the start.
        /// </summary>
        [DataMember(Order = 0)]
        public uint Start { get; set; }

        /// <summary>
        /// Gets or sets the end.
        /// </summary>
        [DataMember(Order = 1)]
        public uint End { get; set; }
    }

    /// <summary>
    /// A class describing a malicious websites destination filter
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class MaliciousWebsitesFilter : DestinationFilter
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsEnabled { get; set; }
    }

    /// <summary>
    /// Describes a scheduler filter.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SchedulerFilter
    {
        /// <summary>
        /// Gets or sets the time range.
        /// </summary>
        [DataMember(Order = 0)]
        public TimeInterval TimeRange;

        /// <summary>
        /// Gets or sets the days the filter should be applied.
        /// </summary>
        [DataMember(Order = 1)]
        public List<DayOfWeek> Days;
    }
}
