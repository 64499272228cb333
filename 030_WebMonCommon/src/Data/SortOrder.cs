/*
 * Sort direction; NotSet is 0, the value an unset field holds.
 */
namespace WebMon.Common.Data
{
    public enum SortOrder
    {
        NotSet,
        Ascending,
        Descending
    }
}
