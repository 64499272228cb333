namespace WebMon.Common.Data
{
    /// <summary>
    /// The remote filtering rules file that agents download, with its version.
    /// </summary>
    public class RemoteFilteringPolicyVersionAndData
    {
        public long Version { get; set; }

        public byte[] FileContent { get; set; }
    }
}
