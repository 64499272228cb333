/*
 * Declares the network lookups as a contract, with no code of its own. It pairs overloads:
 * LoadUsersInGroup with and without a ref flag, and GetDatabaseList with and without a username
 * and password.
 */
using System.Collections.Generic;
using WebMon.Common.Data;

namespace WebMon.Common.Interfaces
{
    /// <summary>
    /// Directory users and groups, SQL Server discovery and IPv4 range parsing.
    /// </summary>
    public interface INetwork
    {
        IEnumerable<NetworkEntityData> LoadUsers();

        IEnumerable<NetworkEntityData> LoadGroups();

        NetworkEntityData ValidateUserOrGroup(string name);

        NetworkEntityData ValidateGroup(string name);

        NetworkEntityData ValidateUser(string name);

        IEnumerable<string> GetUserDomains(string username);

        IEnumerable<NetworkEntityData> LoadUsersInGroup(string groupName);

        /// <summary>
        /// The flag is passed by reference, so the implementation can set it for the caller to read
        /// after the call.
        /// </summary>
        IEnumerable<NetworkEntityData> LoadUsersInGroup(string groupName, ref bool problemOccurred);

        string GetUserEmail(string name);

        IEnumerable<SqlServerData> GetSqlServerList();

        IEnumerable<string> GetDatabaseList(string serverInstance, string username, string password);

        IEnumerable<string> GetDatabaseList(string serverInstance);

        bool ValidateIpv4MultiFormat(string value);

        IPRange ParseIpv4MultiFormat(string value);
    }
}
