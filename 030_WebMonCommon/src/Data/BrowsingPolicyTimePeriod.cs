/*
 * Period lengths from Hour to Month; Hour is 0, the default.
 */
namespace WebMon.Common.Data
{
    public enum BrowsingPolicyTimePeriod
    {
        Hour,
        Day,
        Week,
        Month
    }
}
