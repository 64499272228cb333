namespace WebMon.Common.Data
{
    /// <summary>
    /// Columns of the quota list (none to threshold) and of its grouped views (numberPolicies to limitReached).
    /// </summary>
    public enum SortColumns
    {
        none,
        ruleName,
        username,
        limitType,
        currentValue,
        threshold,
        numberPolicies,
        limitedUsers,
        totalActive,
        limitReached
    }
}
