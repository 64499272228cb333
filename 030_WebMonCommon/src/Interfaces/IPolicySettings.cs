/*
 * Gives the remote rules file with its version; PolicySettings reads it from Data\RemoteRules.xml.
 */
using WebMon.Common.Data;

namespace WebMon.Common.Interfaces
{
    public interface IPolicySettings
    {
        RemoteFilteringPolicyVersionAndData GetRemoteFilteringPolicyVersionAndData();
    }
}
