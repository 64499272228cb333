using System.Collections.Generic;

namespace WebMon.Common.Data
{
    /// <summary>
    /// A top list: names (users, categories or applications) with their values, highest first.
    /// </summary>
    public class TopInfo
    {
        public List<KeyValuePair<string, long>> Items { get; set; }
    }
}
