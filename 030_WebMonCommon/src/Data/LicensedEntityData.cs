using System;

namespace WebMon.Common.Data
{
    /// <summary>
    /// A user counted against the licence and when it was last seen (UTC).
    /// </summary>
    public class LicensedEntityData
    {
        public string Name { get; set; }

        public DateTime LastSeen { get; set; }
    }
}
