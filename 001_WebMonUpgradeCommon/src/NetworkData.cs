/*
 * Looks up a name in the directory, first as a user and then as a group, and turns the principal
 * it finds into NetworkEntityData. SplitPrincipalName separates a name given as DOMAIN\name,
 * name@domain or a bare name before the search. Lookup errors are logged and returned as null, so
 * a null result means either not found or failed.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Principal;
using System.Text.RegularExpressions;
using WebMon.Common.Data;

namespace WebMon.Upgrade.Common
{
    public class NetworkData
    {
        public NetworkEntityData ValidateUserOrGroup(string name)
        {
            // Users are tried first, so a name that matches both a user and a group returns the
            // user.
            var ret = this.ValidateUser(name);

            if (ret == null)
            {
                ret = this.ValidateGroup(name);
            }

            return ret;
        }
        
        public NetworkEntityData ValidateGroup(string name)
        {
            try
            {
                string domainName;
                string samName;
                this.SplitPrincipalName(name, out samName, out domainName);

                var activeDirectory = ActiveDirectory.CreateInstance();
                var groupPrincipal = activeDirectory.SearchGroup(samName, domainName);

                if (groupPrincipal != null)
                {
                    var networkEntityData = ConvertPrincipalToNetworkEntity(groupPrincipal, true);
                    return networkEntityData;
                }

            }
            catch (Exception ex)  
            {
                Logger.Write("Failed to validate group: {0}", ex);
            }

            return null;
        }

        public NetworkEntityData ValidateUser(string name)
        {
            try
            {
                string domainName;
                string samName;
                this.SplitPrincipalName(name, out samName, out domainName);

                var activeDirectory = ActiveDirectory.CreateInstance();
                var userPrincipal = activeDirectory.SearchUser(samName, domainName);

                if (userPrincipal != null)
                {
                    var networkEntityData = ConvertPrincipalToNetworkEntity(userPrincipal, true);
                    return networkEntityData;
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to validate user: {0}", ex);
            }

            return null;
        }

        /// <summary>
        /// IsLocal is true only when setLocal is true and the principal comes from a machine
        /// context rather than a domain. Groups get an empty Email and the Type Group.
        /// </summary>
        private static NetworkEntityData ConvertPrincipalToNetworkEntity(Principal principal, bool setLocal = false)
        {
            return new NetworkEntityData
                   {
                       Name = principal.SamAccountName,
                       IsLocal = setLocal ? principal.ContextType == ContextType.Machine : false,
                       Sid = principal.Sid.ToString(),
                       Email = principal is UserPrincipal ? (principal as UserPrincipal).EmailAddress : string.Empty,
                       Type = principal is UserPrincipal ? NetworkEntityType.User : NetworkEntityType.Group
                   };
        }

        private static IEnumerable<NetworkEntityData> ConvertPrincipalsToNetworkEntities(IEnumerable<Principal> principals)
        {
            // Uses the default setLocal of false, so every entity produced here has IsLocal false.
            // Select is deferred, so each principal is converted only when the result is
            // enumerated.
            return principals.Select(p => ConvertPrincipalToNetworkEntity(p));
        }

        private void SplitPrincipalName(string principalName, out string samName, out string domainName)
        {
            samName = null;
            domainName = null;

            // Blank or whitespace input leaves both outputs null.
            if (!string.IsNullOrWhiteSpace(principalName))
            {
                //Regex to split user from domain, taken from here: http://code.google.com/p/domainclasslibrary/
                var principalNameRegex = new Regex(@"((?<Domain>.*)\\(?<Name>.*))|((?<Name>.*)\@(?<Domain>.*))|(?<Name>[^@\\]+)");

                var principalNameMatch = principalNameRegex.Match(principalName);

                if (principalNameMatch.Success)
                {
                    domainName = principalNameMatch.Groups["Domain"].Value;
                    samName = principalNameMatch.Groups["Name"].Value;
                }
            }

            // Logs the split result every time, including when the input is blank and both parts
            // are null.
            Logger.Write("Retrieved domain: {0}, name: {1} from: {2}", domainName, samName, principalName);
        }
    }
}
