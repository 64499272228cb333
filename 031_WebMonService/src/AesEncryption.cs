using WebMon.Common.Interfaces;

namespace WebMon.Service
{
    /// <summary>
    /// Handed in for the agent request parser and handler, which import it and call nothing on it.
    /// </summary>
    public class AesEncryption : IAesEncryption
    {
    }
}
