namespace WebMon.Common.Interfaces
{
    /// <summary>
    /// Operation codes of agent requests. The socket listener's rules request is 0 and its log
    /// upload is 1, so the HTTP requests of the same meaning carry the same numbers.
    /// </summary>
    public enum OperationCodes
    {
        AgentRules = 0,
        AgentLogs = 1,
        ConnectivityTest = 2,
        AgentInfo = 3,
        Licensing = 4
    }
}
