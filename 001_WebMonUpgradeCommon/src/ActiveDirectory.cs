[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("WebMon.Net")]

namespace WebMon.Upgrade.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.DirectoryServices.ActiveDirectory;
    using System.DirectoryServices.AccountManagement;
    using System.Runtime.Caching;

    class ActiveDirectory
    {
        private class PrincipalComparer : IEqualityComparer<Principal>
        {
            #region IEqualityComparer<Principal> Members

            public bool Equals(Principal x, Principal y)
            {
                return x.SamAccountName == y.SamAccountName;
            }

            public int GetHashCode(Principal obj)
            {
                return obj.SamAccountName.GetHashCode();
            }

            #endregion
        }

        protected enum CacheType
        {
            Group,
            User,
            Groups,
            Users,
            UsersInGroup
        }

        protected ObjectCache objectCache = MemoryCache.Default;

        protected static TimeSpan longCacheTime = new TimeSpan(1, 0, 0); //1 hour
        protected static TimeSpan normalCacheTime = new TimeSpan(0, 2, 0); //2 min

        protected static ActiveDirectory instance = new ActiveDirectory();

        #region Constructor(s)

        protected ActiveDirectory()
        {
        }

        #endregion

        public static ActiveDirectory CreateInstance()
        {
            return instance;
        }

        public IEnumerable<Principal> SearchGroups(string nameFilter)
        {
            IEnumerable<Principal> result = new List<Principal>();
            
            List<string> domains = GetDomains();

            foreach (string domainName in domains)
            {
                IEnumerable<Principal> tmpResult = SearchGroupsInSingleDomainNoThrow(nameFilter, domainName);
                if (tmpResult != null)
                    result = result.Union(tmpResult, new PrincipalComparer());
            }

            return result;
        }

        public IEnumerable<Principal> SearchGroupsInSingleDomainNoThrow(string nameFilter, string domainName)
        {
            try
            {
                return SearchGroupsInSingleDomain(nameFilter, domainName);
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to load groups from domain {0} name filter {1}: {2}", domainName, nameFilter, ex.ToString());

                return null;
            }
        }

        public IEnumerable<Principal> SearchGroupsInLocalDomain(string nameFilter)
        {
            IEnumerable<Principal> result = new List<Principal>();

            IEnumerable<Principal> res = SearchGroupsInSingleDomainNoThrow(nameFilter, "localhost");
            if (res != null)
                result = res;

            try
            {
                IEnumerable<Principal> tmpResult;
                using (Domain domain = Domain.GetComputerDomain())
                    tmpResult = SearchGroupsInSingleDomainNoThrow(nameFilter, domain.Name);
                if (tmpResult != null)
                    result = result.Union(tmpResult, new PrincipalComparer());
            }
            catch (ActiveDirectoryObjectNotFoundException ex)
            {
                Logger.Write("Failed to load groups from local domain. Loaded only those from localhost: {0}", ex);
            }

            return result;
        }

        public IEnumerable<Principal> SearchGroupsInSingleDomain(string nameFilter, string domainName)
        {
            //try to load from cache:
            string key = GenerateKey(CacheType.Groups, domainName, nameFilter);
            List<Principal> result = GetFromCache<List<Principal>>(key);

            if (result == null)
            {
                result = new List<Principal>();

                using (PrincipalContext principalContext = GetPrincipalContext(domainName))
                {
                    using (GroupPrincipal searchGroup = new GroupPrincipal(principalContext))
                    {
                        searchGroup.SamAccountName = nameFilter;

                        using (PrincipalSearcher search = new PrincipalSearcher(searchGroup))
                        {
                            result.AddRange(search.FindAll());

                            // cache the result for the next "normalCacheTime". 
                            if (result.Count() > 0)
                            {
                                objectCache.Add(key, result, new DateTimeOffset(DateTime.Now.Add(normalCacheTime)));
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Searches users with specified name filter in all trusted domains.
        /// </summary>
        /// <param name="nameFilter">Filter of users to search for.</param>
        /// <returns>Collection of users with specified name filter.</returns>
        public IEnumerable<Principal> SearchUsers(string nameFilter)
        {
            IEnumerable<Principal> result = new List<Principal>();
            
            List<string> domains = GetDomains();

            foreach (string domainName in domains)
            {
                IEnumerable<Principal> tmpResult = SearchUsersInSingleDomainNoThrow(nameFilter, domainName);
                if (tmpResult != null)
                    result = result.Union(tmpResult, new PrincipalComparer());
            }

            return result;
        }

        /// <summary>
        /// Searches users without exception in specified domain with name filter.
        /// </summary>
        /// <param name="nameFilter">The name filter.</param>
        /// <param name="domainName">Name of the domain.</param>
        /// <returns>Collection of users with specified name filter in specified domain or null.</returns>
        public IEnumerable<Principal> SearchUsersInSingleDomainNoThrow(string nameFilter, string domainName)
        {
            try
            {
                return SearchUsersInSingleDomain(nameFilter, domainName);
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to load users from domain {0} name filter {1}: {2}", domainName, nameFilter, ex.ToString());

                return null;
            }
        }

        /// <summary>
        /// Searches users from localhost and the local domain.
        /// </summary>
        /// <param name="nameFilter">The name filter.</param>
        /// <returns>Returns users combined from the local domain and localhost.</returns>
        public IEnumerable<Principal> SearchUsersInLocalDomain(string nameFilter)
        {
            IEnumerable<Principal> result = new List<Principal>();

            //search users in local (localhost) domain:
            IEnumerable<Principal> res = SearchUsersInSingleDomainNoThrow(nameFilter, "localhost");
            if (res != null)
                result = res;

            //search users in "this machine" domain:
            try
            {
                IEnumerable<Principal> tmpResult;
                using (Domain domain = Domain.GetComputerDomain())
                    tmpResult = SearchUsersInSingleDomainNoThrow(nameFilter, domain.Name);
                if (tmpResult != null)
                    result = result.Union(tmpResult, new PrincipalComparer());
            }
            catch (ActiveDirectoryObjectNotFoundException ex)
            {
                Logger.Write("Failed to load users from local domain. Loaded only those from localhost: {0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Searches users in single domain with specified name filter.
        /// </summary>
        /// <param name="nameFilter">The name filter.</param>
        /// <param name="domainName">Name of the domain.</param>
        /// <returns>Collection of users with specified name filter in specified domain.</returns>
        public IEnumerable<Principal> SearchUsersInSingleDomain(string nameFilter, string domainName)
        {
            //try to load from cache:
            string key = GenerateKey(CacheType.Users, domainName, nameFilter);
            List<Principal> result = GetFromCache<List<Principal>>(key);

            if (result == null)
            {
                result = new List<Principal>();

                using(PrincipalContext principalContext = GetPrincipalContext(domainName))
                {
                    using (UserPrincipal searchUser = new UserPrincipal(principalContext))
                    {
                        searchUser.SamAccountName = nameFilter;

                        using (PrincipalSearcher search = new PrincipalSearcher(searchUser))
                        {
                            result.AddRange(search.FindAll());

                            // cache the result for the next "normalCacheTime". 
                            if (result.Count() > 0)
                            {
                                objectCache.Add(key, result, new DateTimeOffset(DateTime.Now.Add(normalCacheTime)));
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// SearchUser in group searches trouht all domains in forest. 
        /// </summary>
        /// <param name="groupName">Name of the group.</param>
        /// <param name="domainName">Name of the domain. If null then all trusted domains.</param>
        /// <param name="problemOccurred">Set to <c>true</c> if a problem occurred.</param>
        /// <returns></returns>
        public IEnumerable<Principal> SearchUsersInGroup(string groupName, string domainName, ref bool problemOccurred)
        {
            if (string.IsNullOrEmpty(domainName))
                return SearchUsersInGroupInAllDomains(groupName, ref problemOccurred);
            else
                return SearchUsersInGroupInSingleDomain(groupName, domainName);
        }

        /// <summary>
        /// SearchUser in group searches trouht all domains in forest. 
        /// </summary>
        /// <param name="groupName">Name of the group.</param>
        /// <returns></returns>
        public IEnumerable<Principal> SearchUsersInGroupInAllDomains(string groupName, ref bool problemOccurred)
        {
            IEnumerable<Principal> result = new List<Principal>();

            List<string> domains = GetDomains();

            foreach (string domainName in domains)
            {
                try
                {
                    IEnumerable<Principal> tmpResult = SearchUsersInGroupInSingleDomain(groupName, domainName);
                    if (tmpResult != null)
                        result = result.Union(tmpResult, new PrincipalComparer());
                }
                catch (Exception ex)
                {
                    problemOccurred = true;
                    Logger.Write("Failed to search users in group {0}: {1}", groupName, ex.ToString());
                }
            }

            return result;
        }

        /// <summary>
        /// Searches users in group from local domain.
        /// </summary>
        /// <param name="groupName">Name of the group.</param>
        /// <returns></returns>
        public IEnumerable<Principal> SearchUsersInGroupFromLocalDomain(string groupName)
        {
            IEnumerable<Principal> result = new List<Principal>();

            IEnumerable<Principal> res = null;
            try
            {
                res = SearchUsersInGroupInSingleDomain(groupName, "localhost");
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to search users in group {0} on localhost: {1}", groupName, ex.ToString());
            }
            if (res != null)
                result = res;

            try
            {
                IEnumerable<Principal> tmpResult;
                using (Domain domain = Domain.GetComputerDomain())
                    tmpResult = SearchUsersInGroupInSingleDomain(groupName, domain.Name);
                if (tmpResult != null)
                    result = result.Union(tmpResult, new PrincipalComparer());
            }
            catch (ActiveDirectoryObjectNotFoundException ex)
            {
                Logger.Write("Failed to search users in local domain; fetched only those on localhost.Group {0}:{1}", groupName, ex.ToString());
            }

            return result;
        }

        public IEnumerable<Principal> SearchUsersInGroupInSingleDomain(string groupName, string domainName)
        {
            GroupPrincipal groupPrincipal = SearchGroupInSingleDomain(groupName, domainName);
            
            return SearchUsersInGroup(groupPrincipal);
        }

        public IEnumerable<Principal> SearchUsersInGroup(GroupPrincipal groupPrincipal)
        {
            if (groupPrincipal == null) return null;

            string key = GenerateKey(CacheType.UsersInGroup, "", groupPrincipal.Sid.ToString());
            List<Principal> users = GetFromCache<List<Principal>>(key);

            if (users == null)
            {
                users = new List<Principal>();
                
                SearchUsersInGroup(groupPrincipal, users);

                if (users.Count() > 0)
                {
                    objectCache.Add(key, users, new DateTimeOffset(DateTime.Now.Add(normalCacheTime)));
                }
                return users;
            }
            return users;
        }

        protected void SearchUsersInGroup(GroupPrincipal groupPrincipal, List<Principal> users)
        {
            SearchUsersInGroup(groupPrincipal, users, new HashSet<string>());
        }

        private void SearchUsersInGroup(GroupPrincipal groupPrincipal, List<Principal> users, HashSet<string> visitedGroups)
        {
            if (groupPrincipal == null || users == null) return;
            if (!visitedGroups.Add(groupPrincipal.Sid.ToString())) return;

            try
            {
                //foreach user and group in this group:
                //--> check if it was yet found - if not add it.
                //--> if it is group - call SearchUsersInGroup(groupPrincipal, users) (recursively)
                using (var members = groupPrincipal.GetMembers())
                foreach (var member in members)
                {
                    if (member is UserPrincipal)
                    {
                        //add user iff it was not found before
                        Principal principal = users.FirstOrDefault(u => u.SamAccountName == member.SamAccountName);
                        if (principal == null)
                        {
                            users.Add(member);
                        }
                    }
                    else if (member is GroupPrincipal)
                    {
                        //recursive call on group (with the same "users" list) :
                        SearchUsersInGroup(member as GroupPrincipal, users, visitedGroups);
                    }
                }
            }
            catch (COMException ex)
            {
                Logger.Write("Failed to enumerate principals from group principal '{0}': {1}", groupPrincipal.Name, ex.ToString());
            }
        }

        /// <summary>
        /// Search user with sam and domain name.
        /// </summary>
        /// <param name="samName">Name of the SAM account.</param>
        /// <param name="domainName">Name of the domain (either short or full domain name). If null or empty - user is search frim all domains in domain forest.</param>
        /// <returns>User principal object or null.</returns>
        public virtual UserPrincipal SearchUser(string samName, string domainName)
        {
            if (string.IsNullOrEmpty(domainName))
                return SearchUserInAllDomains(samName);
            else
                return SearchUserInSingleDomain(samName, domainName);
        }

        /// <summary>
        /// Searches user in all current domains.
        /// </summary>
        /// <param name="samName">Name of the sam.</param>
        /// <returns></returns>
        public UserPrincipal SearchUserInAllDomains(string samName)
        {
            List<string> domains = GetDomains();

            foreach (string domain in domains)
            {
                UserPrincipal user = SearchUserInSingleDomainNoThrow(samName, domain);
                if (user != null)
                    return user;
            }

            return null;
        }

        /// <summary>
        /// Searches user in current computer domain and localhost.
        /// </summary>
        /// <param name="samName">Name of the sam.</param>
        /// <returns></returns>
        public UserPrincipal SearchUserInLocalDomain(string samName)
        {
            UserPrincipal user;
            try
            {
                //try to search user in current domain of the computer with WebGUI installed.
                using (Domain domain = Domain.GetComputerDomain())
                    user = SearchUserInSingleDomainNoThrow(samName, domain.Name);
                if (user != null)
                    return user;
            }
            catch (ActiveDirectoryObjectNotFoundException)
            {
                //computer is not joined to a domain - search on this machine only (below).
            }

            //search current user on this machine:
            user = SearchUserInSingleDomainNoThrow(samName, "localhost");
            if (user != null)
                return user;

            return null;
        }

        /// <summary>
        /// Searches the user in single domain no throw.
        /// </summary>
        /// <param name="samName">Name of the sam.</param>
        /// <param name="domainName">Name of the domain.</param>
        /// <returns></returns>
        public UserPrincipal SearchUserInSingleDomainNoThrow(string samName, string domainName)
        {
            try
            {
                return SearchUserInSingleDomain(samName, domainName);
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to find user {1} in domain {0}: {2}", domainName, samName, ex.ToString());

                return null;
            }

        }

        /// <summary>
        /// Searches user in single domain..
        /// </summary>
        /// <param name="samName">Name of the sam.</param>
        /// <param name="domainName">Name of the domain.</param>
        /// <returns></returns>
        public UserPrincipal SearchUserInSingleDomain(string samName, string domainName)
        {
            string key = GenerateKey(CacheType.User, domainName, samName);
            UserPrincipal result = GetFromCache<UserPrincipal>(key);

            if (result == null)
            {
                result = UserPrincipal.FindByIdentity(GetPrincipalContext(domainName), IdentityType.SamAccountName, samName);

                if (result != null)
                {
                    objectCache.Add(key, result, new DateTimeOffset(DateTime.Now.Add(normalCacheTime)));
                }
            }
            return result;
        }

        /// <summary>
        /// Search group with sam and domain name.
        /// </summary>
        /// <param name="samName">Name of the sam.</param>
        /// <param name="domainName">Name of the domain.</param>
        /// <returns>Group principal object or null.</returns>
        public virtual GroupPrincipal SearchGroup(string samName, string domainName)
        {
            if (string.IsNullOrEmpty(domainName))
                return SearchGroupInAllDomains(samName);
            else
                return SearchGroupInSingleDomain(samName, domainName);
        }

        /// <summary>
        /// Searches the group in all domains (localhost, current domain, forest).
        /// </summary>
        /// <param name="samName">Name of the sam.</param>
        /// <returns></returns>
        public GroupPrincipal SearchGroupInAllDomains(string samName)
        {
            List<string> domains = GetDomains();

            foreach (string domain in domains)
            {
                GroupPrincipal group = SearchGroupInSingleDomainNoThrow(samName, domain);
                if (group != null)
                    return group;
            }

            return null;
        }

        /// <summary>
        /// Searches the group in single domain no throw.
        /// </summary>
        /// <param name="samName">Name of the sam.</param>
        /// <param name="domainName">Name of the domain.</param>
        /// <returns></returns>
        public GroupPrincipal SearchGroupInSingleDomainNoThrow(string samName, string domainName)
        {
            try
            {
                return SearchGroupInSingleDomain(samName, domainName);
            }
            catch (PrincipalOperationException ex)
            {
                Logger.Write("SearchGroupInSingleDomain threw PrincipalOperationException for group {1} in domain {0}: {2}", domainName, samName, ex.ToString());
                return null;
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to find group {1} in domain {0}: {2}", domainName, samName, ex.ToString());

                return null;
            }

        }

        /// <summary>
        /// Searches the group in single domain.
        /// </summary>
        /// <param name="samName">Name of the sam.</param>
        /// <param name="domainName">Name of the domain.</param>
        /// <returns></returns>
        public GroupPrincipal SearchGroupInSingleDomain(string samName, string domainName)
        {
            Logger.Write("Searching group in single domain: {0} - {1}", samName, domainName);
            
            string key = GenerateKey(CacheType.Group, domainName, samName);
            GroupPrincipal result = GetFromCache<GroupPrincipal>(key);

            if (result == null)
            {
                result = GroupPrincipal.FindByIdentity(GetPrincipalContext(domainName), IdentityType.SamAccountName, samName);

                if (result != null)
                {
                    objectCache.Add(key, result, new DateTimeOffset(DateTime.Now.Add(normalCacheTime)));
                }
            }
            return result;
        }

        public List<string> GetDomains()
        {
            List<string> domains = GetFromCache<List<string>>("domainsList");
            if (domains == null)
            {
                domains = SearchDomains();
                objectCache.Add("domainsList", domains, new DateTimeOffset(DateTime.Now.Add(longCacheTime)));
            }

            return domains;
        }

        protected string GenerateKey(CacheType type, string domain, string name)
        {
            return string.Format("{0}_{1}_{2}", type, domain, name);
        }

        protected List<string> SearchDomains()
        {
            List<string> domains = new List<string>();
            try
            {
                using (Forest forest = Forest.GetCurrentForest())
                {
                    foreach (Domain domain in forest.Domains)
                    {
                        domains.Add(domain.Name);
                        domain.Dispose();
                    }
                }
            }
            catch (ActiveDirectoryOperationException ex)
            {
                Logger.Write("Failed to search domains: {0}. Only localhost will be considered.", ex);
            }
            finally
            {
                //always add localhost:
                domains.Add("localhost");
            }

            return domains;
        }

        protected T GetFromCache<T>(string key) where T: class
        {
            try
            {
                return (T)objectCache[key];
            }
            catch
            {
                return null;
            }
        }

        protected PrincipalContext GetPrincipalContext(string domainName)
        {
            if (!IsLocalMachine(domainName))
            {
                return new PrincipalContext(ContextType.Domain, domainName);
            }
            return new PrincipalContext(ContextType.Machine);
        }

        protected bool IsLocalMachine(string domainName)
        {
            return
                (string.IsNullOrEmpty(domainName) ||
                string.Compare(domainName, Environment.MachineName, true) == 0 ||
                string.Compare(domainName, "localhost", true) == 0 ||
                string.Compare(domainName, "127.0.0.1", true) == 0);
        }
    }
}
