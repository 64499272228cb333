/*
 * Serializable progress states for downloading and applying a patch; members take implicit values
 * in declaration order, starting at zero.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum StatusMessage
    {
        [EnumMember] DownloadInProgress,
        [EnumMember] DownloadFinished,
        [EnumMember] DownloadFailed,
        [EnumMember] DownloadCanceled,
        [EnumMember] DownloadNotStarted,
        [EnumMember] ApplyingPatch,
        [EnumMember] UpToDate,
    }
}
