namespace WebMon.Common.Data
{
    /// <summary>
    /// A page of results: the first record, counted from 1, and the number of records.
    /// </summary>
    public class PageInfo
    {
        public int StartRecord { get; set; }

        public int RecordCount { get; set; }
    }
}
