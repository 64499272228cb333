using System.Collections.Generic;

namespace WebMon.Common.Data
{
    /// <summary>
    /// The filter rules that blocked most, with their counts, highest first.
    /// </summary>
    public class TopFilterRules
    {
        public List<KeyValuePair<string, long>> Rules { get; set; }
    }
}
