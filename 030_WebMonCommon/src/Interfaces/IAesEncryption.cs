namespace WebMon.Common.Interfaces
{
    /// <summary>
    /// Imported by the agent request parser and handler; neither calls it yet.
    /// </summary>
    public interface IAesEncryption
    {
    }
}
