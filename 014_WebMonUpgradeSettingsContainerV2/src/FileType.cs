/*
 * Describes a file type by integer ID, content type string, name and description, and is used by
 * DownloadPolicyEntity and SecurityPolicyEntity.
 */
using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    public class FileType
    {
        [DataMember]
        public Int32 ID;
        [DataMember]
        public String ContentType;
        [DataMember]
        public String Name;
        [DataMember]
        public String Description;    
    }
}
