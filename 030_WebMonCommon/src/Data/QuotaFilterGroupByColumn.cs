/*
 * Columns quota results can be grouped by; UserName is 0, the default.
 */
namespace WebMon.Common.Data
{
    public enum QuotaFilterGroupByColumn
    {
        UserName,
        ThresholdType
    }
}
