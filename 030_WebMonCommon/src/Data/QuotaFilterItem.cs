namespace WebMon.Common.Data
{
    /// <summary>
    /// One group of quota items: its name and two counts whose meaning depends on the grouping column.
    /// </summary>
    public class QuotaFilterItem
    {
        public string Name { get; set; }

        public int Value1 { get; set; }

        public int Value2 { get; set; }
    }
}
