/*
 * Describes one settings version with its official release version text, a description and a
 * release date, as public serializable fields.
 */
using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.Common
{
    [Serializable]
    public class SettingsInfo
    {
        [DataMember]
        public SettingsVersion Version;
        
        [DataMember]
        public string OfficialReleaseVersion;
        
        [DataMember]
        public string Description;

        [DataMember]
        public DateTime ReleaseDate;
    }
}
