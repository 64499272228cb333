using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    /// <summary>
    /// A class describing a file type.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class FileType
    {
        /// <summary>
        /// Gets or sets the File Type's ID.
        /// </summary>
        [DataMember(Order = 0)]
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets the File Type's Name.
        /// </summary>
        [DataMember(Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the File Type's Description.
        /// </summary>
        [DataMember(Order = 2)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the MIME type.
        /// </summary>
        [DataMember(Order = 3)]
        public string MimeTypeReported { get; set; }

        /// <summary>
        /// Gets or sets the related MIME types.
        /// </summary>
        [DataMember(Order = 4)]
        public DeclaredMimeTypes DeclaredMimeTypes { get; set; }

        /// <summary>
        /// Gets or sets the detected MIME types.
        /// </summary>
        [DataMember(Order = 5)]
        public DetectedMimeTypes DetectedMimeTypes { get; set; }

        /// <summary>
        /// Gets or sets the file extensions.
        /// </summary>
        [DataMember(Order = 6)]
        public Extensions Extensions { get; set; }
    }

    [DataContract]
    public class FileTypesList
    {
        [DataMember]
        public IEnumerable<FileType> FileTypeList { get; set; }
    }

    /// <summary>
    /// A class describing declared MIME types.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/", ItemName = "Mime")]
    public class DeclaredMimeTypes : System.Collections.ObjectModel.Collection<string>
    {
    }

    /// <summary>
    /// A class describing a detected MIME type.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class DetectedMimeType
    {
        /// <summary>
        /// Gets or sets a value indicating whether the MIME type is the final match.
        /// </summary>
        [DataMember(Order = 0)]
        public bool IsFinal { get; set; }

        /// <summary>
        /// Gets or sets the MIME type string.
        /// </summary>
        [DataMember(Order = 1)]
        public string Mime { get; set; }
    }

    /// <summary>
    /// A collection of detected MIME types.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/", ItemName = "DetectedMimeType")]
    public class DetectedMimeTypes : System.Collections.ObjectModel.Collection<DetectedMimeType>
    {
    }

    /// <summary>
    /// A list of file type extensions.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/", ItemName = "Extension")]
    public class Extensions : System.Collections.ObjectModel.Collection<string>
    {
    }
}
