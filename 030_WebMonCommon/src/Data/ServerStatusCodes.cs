namespace WebMon.Common.Data
{
    /// <summary>
    /// Status code sent after the length prefix of every socket reply.
    /// </summary>
    public enum ServerStatusCodes
    {
        Success = 0,
        InvalidRequest = 1
    }
}
