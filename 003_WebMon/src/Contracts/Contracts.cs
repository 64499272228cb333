/*
 * Enumerations for policy actions, sort directions, top-list criteria, quota sort columns, quota
 * intervals, quota kinds and web session states. Most members have explicit numbers, so reordering
 * them keeps their values. TopCriteria has no explicit numbers, so its values come from
 * declaration order starting at zero, and reordering it changes them.
 */
namespace Contracts
{
    public enum PolicyAction
    {
        none = 0,
        blocked = 1,
        allowed = 2,
        warned = 3
    }

    public enum SortDirection
    {
        sortDefault = 0,
        sortAscending = 1,
        sortDescending = 2
    }

    public enum TopCriteria
    {
        none,
        usedBandwidth,
        numberOfUsers
    }

    public enum QuotaSortColumn
    {
        none = 0,
        ruleName = 1,
        username = 2,
        limitType = 3,
        currentValue = 4,
        threshold = 5
    }

    public enum QuotaTimeInterval
    {
        hour = 0,
        day = 1,
        week = 2,
        month = 3
    }

    public enum QuotaType
    {
        surfTime = 0,
        bandwidth = 1,
        upload = 2,
        download = 3
    }

    public enum WebSessionStatus
    {
        receivingFromClient = 0,
        waitingforServerResponse = 1,
        receivingFromServer = 2,
        completed = 3,
        terminated = 4
    }
}
