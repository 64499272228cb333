/*
 * Pairs the column to sort by with the direction to sort in.
 */
namespace WebMon.Common.Data
{
    public class SortInfo
    {
        public SortColumns SortColumn { get; set; }

        public SortOrder SortDirection { get; set; }
    }
}
