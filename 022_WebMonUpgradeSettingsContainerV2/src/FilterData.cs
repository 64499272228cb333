using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    /// <summary>
    /// A descendant of this class is used to describe a file type filter.
    /// </summary>
    [KnownType(typeof(FileTypeCategoryFilter))]
    [KnownType(typeof(SingleFileTypeFilter))]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class FileTypeFilter
    {
        /// <summary>
        /// Gets or sets traffic direction.
        /// </summary>
        [DataMember]
        public InetDirection Direction { get; set; }
    }

    /// <summary>
    /// A descendant of this class is used to specify a filter on file type which is managed individually.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SingleFileTypeFilter : FileTypeFilter
    {
        /// <summary>
        /// Gets or sets the file type for which traffic will be filtered.
        /// </summary>
        [DataMember]
        public int FileTypeId { get; set; }
    }

    /// <summary>
    /// A descendant of this class is used to specify a filter on file type which is managed by groups.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class FileTypeCategoryFilter : FileTypeFilter
    {
        /// <summary>
        /// Gets or sets the file type category for which traffic will be filtered.
        /// </summary>
        [DataMember]
        public int FileTypeCategoryId { get; set; }
    }
}
