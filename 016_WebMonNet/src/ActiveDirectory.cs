/*
 * Looks up users and groups in Active Directory and on the local machine through
 * System.DirectoryServices.AccountManagement, behind one shared instance. Searches come in layers.
 * All-domain methods walk the list from GetDomains, and local methods combine localhost with the
 * computer's own domain. NoThrow wrappers turn a failure into a logged null, and single-domain
 * methods run the actual query. Single-domain results and the domain list are kept in the
 * process-wide MemoryCache under keys from GenerateKey, so repeated lookups within the expiry
 * reuse earlier principals. Results from several domains are merged with Union, which drops later
 * entries whose SamAccountName matches an earlier one.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;
using System.Runtime.Caching;
using System.Runtime.InteropServices;
using System.Linq;
using System.Diagnostics;

namespace WebMon.Net
{
	/// <summary>
	/// Other code gets the object through CreateInstance; the protected constructor allows no other
	/// instances outside derived types.
	/// </summary>
	class ActiveDirectory
	{
		/// <summary>
		/// Created once when the type is initialized, and CreateInstance always returns this same
		/// object.
		/// </summary>
		protected static ActiveDirectory instance = new ActiveDirectory();

		/// <summary>
		/// MemoryCache.Default is shared by the whole process, so these entries sit beside any
		/// other user of the default cache; keys from GenerateKey or the fixed "domainsList" keep
		/// them apart.
		/// </summary>
		protected ObjectCache objectCache = MemoryCache.Default;

		/// <summary>
		/// One hour, used only as the expiry of the cached domain list in GetDomains.
		/// </summary>
		protected static TimeSpan longCacheTime = new TimeSpan(1, 0, 0);

		/// <summary>
		/// Two minutes, used for every cached principal and principal list.
		/// </summary>
		protected static TimeSpan normalCacheTime = new TimeSpan(0, 2, 00);

		protected ActiveDirectory() { }

		public static ActiveDirectory CreateInstance() 
		{
			return instance;
		}

		/// <summary>
		/// Queries each domain in GetDomains order, ending with localhost, and a domain that fails
		/// adds nothing instead of aborting the search. The result is a lazy chain of Union calls,
		/// so duplicates are removed only when the caller enumerates it.
		/// </summary>
		public IEnumerable<Principal> SearchGroups(string nameFilter)
		{
			IEnumerable<Principal> results = new List<Principal>();

			List<string> domains = GetDomains();
			foreach (string domain in domains) 
			{
				IEnumerable<Principal> groups = SearchGroupsInSingleDomainNoThrow(nameFilter, domain);
				if (groups != null) 
				{
					// Union keeps the first principal seen for each SamAccountName, so a group
					// found in an earlier domain hides a same-named one from a later domain or
					// from localhost.
					results = results.Union(groups, new PrincipalComparer());
				}
			}
			return results;
		}

		/// <summary>
		/// Principals count as equal when their SamAccountName strings match exactly with ordinal,
		/// case-sensitive comparison; domain and SID are ignored.
		/// </summary>
		class PrincipalComparer : IEqualityComparer<Principal>
		{
			public bool Equals(Principal x, Principal y)
			{
				return x.SamAccountName == y.SamAccountName;
			}

			public int GetHashCode(Principal obj)
			{
				return obj.SamAccountName.GetHashCode();
			}
		}


		/// <summary>
		/// Returns null instead of throwing on any error; callers check for null and skip that
		/// domain.
		/// </summary>
		public IEnumerable<Principal> SearchGroupsInSingleDomainNoThrow(string nameFilter, string domainName) 
		{
			try 
			{
				return SearchGroupsInSingleDomain(nameFilter, domainName);
			}
			catch (Exception ex) 
			{
				Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to load groups from domain {0} name filter {1}: {2}", domainName, nameFilter, ex);
				return null;
			}
		}

		/// <summary>
		/// Starts with the localhost groups, then merges in the computer's own domain. On a machine
		/// with no domain, GetComputerDomain throws ActiveDirectoryObjectNotFoundException and only
		/// the localhost groups come back; other exceptions from GetComputerDomain are not caught
		/// here.
		/// </summary>
		public IEnumerable<Principal> SearchGroupsInLocalDomain(string nameFilter)
		{
			IEnumerable<Principal> results = new List<Principal>();

			IEnumerable<Principal> localhostResults = SearchGroupsInSingleDomainNoThrow(nameFilter, "localhost");			
			if (localhostResults != null) 
			{
				results = localhostResults;
			}

			try 
			{
				IEnumerable<Principal> localDomainResults;
				// The Domain object is disposed as soon as its name has been read.
				using (Domain computerDomain = Domain.GetComputerDomain())
				{
					localDomainResults = SearchGroupsInSingleDomainNoThrow(nameFilter, computerDomain.Name);
				}
				if (localDomainResults != null) {
					results = results.Union(localDomainResults, new PrincipalComparer());
				}
			}
			catch (ActiveDirectoryObjectNotFoundException ex) 
			{
				Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to load groups from local domain. Loaded only those from localhost: {0}", ex);
			}

			return results;
		}

		/// <summary>
		/// Key example: filter "Web*" in domain "corp" gives "Groups_corp_Web*". The filter becomes
		/// the SamAccountName of a query-by-example GroupPrincipal, and PrincipalSearcher returns
		/// every group it matches. Exceptions from the context or the search reach the caller.
		/// </summary>
		public IEnumerable<Principal> SearchGroupsInSingleDomain(string nameFilter, string domainName) 
		{
			const CacheType cacheType = CacheType.Groups;
			string key = GenerateKey(cacheType, domainName, nameFilter);
			var groups = GetFromCache<List<Principal>>(key);
			if (groups == null)
			{
				groups = new List<Principal>();
				using (PrincipalContext context = GetPrincipalContext(domainName)) 
				{
					using (GroupPrincipal gp = new GroupPrincipal(context)) 
					{
						gp.SamAccountName = nameFilter;

						using (PrincipalSearcher searcher = new PrincipalSearcher(gp)) {
							groups.AddRange(searcher.FindAll());
							// Empty results are not cached, so a filter that matches nothing is
							// queried again on every call.
							if (groups.Count() > 0) 
							{
								objectCache.Add(key, groups, new DateTimeOffset(DateTime.Now.Add(normalCacheTime)));
							}
						}
					}
				}
			}
			return groups;
		}

		/// <summary>
		/// Same flow as SearchGroups, but for user accounts: every domain is tried, failing ones
		/// are skipped, and results are merged lazily by SamAccountName.
		/// </summary>
		public IEnumerable<Principal> SearchUsers(string nameFilter)
		{
			IEnumerable<Principal> results = new List<Principal>();

			List<string> domains = GetDomains();
			foreach (string domain in domains) 
			{
				IEnumerable<Principal> usersList = SearchUsersInSingleDomainNoThrow(nameFilter, domain);
				if (usersList != null) 
				{
					results = results.Union(usersList, new PrincipalComparer());
				}
			}
			return results;
		}

		public IEnumerable<Principal> SearchUsersInSingleDomainNoThrow(string nameFilter, string domainName) 
		{
			try 
			{
				return SearchUsersInSingleDomain(nameFilter, domainName);
			}
			catch (Exception ex) 
			{
				Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to load users from domain {0} name filter {1}: {2}", domainName, nameFilter, ex);
				return null;
			}
		}

		/// <summary>
		/// Localhost users first, then the computer domain's users merged in; when the machine has
		/// no domain, only the localhost users are returned.
		/// </summary>
		public IEnumerable<Principal> SearchUsersInLocalDomain(string nameFilter)
		{
			IEnumerable<Principal> results = new List<Principal>();

			IEnumerable<Principal> localhostResults = SearchUsersInSingleDomainNoThrow(nameFilter, "localhost");			
			if (localhostResults != null) 
			{
				results = localhostResults;
			}

			try 
			{
				IEnumerable<Principal> localDomainResults;
				using (Domain computerDomain = Domain.GetComputerDomain())
				{
					localDomainResults = SearchUsersInSingleDomainNoThrow(nameFilter, computerDomain.Name);
				}
				if (localDomainResults != null) {
					results = results.Union(localDomainResults, new PrincipalComparer());
				}
			}
			catch (ActiveDirectoryObjectNotFoundException ex) 
			{
				Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to load users from local domain. Loaded only those from localhost: {0}", ex);
			}

			return results;
		}

		/// <summary>
		/// Mirrors SearchGroupsInSingleDomain with a UserPrincipal query example and the Users
		/// cache type; only non-empty lists are cached.
		/// </summary>
		public IEnumerable<Principal> SearchUsersInSingleDomain(string nameFilter, string domainName) 
		{
			const CacheType cacheType = CacheType.Users;
			string key = GenerateKey(cacheType, domainName, nameFilter);
			var users = GetFromCache<List<Principal>>(key);
			if (users == null)
			{
				users = new List<Principal>();
				using (PrincipalContext context = GetPrincipalContext(domainName)) 
				{
					using (UserPrincipal up = new UserPrincipal(context)) 
					{
						up.SamAccountName = nameFilter;

						using (PrincipalSearcher searcher = new PrincipalSearcher(up)) {
							users.AddRange(searcher.FindAll());
							if (users.Count() > 0) 
							{
								objectCache.Add(key, users, new DateTimeOffset(DateTime.Now.Add(normalCacheTime)));
							}
						}
					}
				}
			}
			return users;
		}


		/// <summary>
		/// A null or empty domainName means all domains, and only that path can set
		/// problemOccurred; the single-domain path lets exceptions escape. The flag is only ever
		/// set to true, so the caller must initialize it.
		/// </summary>
		public IEnumerable<Principal> SearchUsersInGroup(string groupName, string domainName, ref bool problemOccurred)
		{
			if (string.IsNullOrEmpty(domainName))
			{
				return SearchUsersInGroupInAllDomains(groupName, ref problemOccurred);
			}
			else
			{
				return SearchUsersInGroupInSingleDomain(groupName, domainName);
			}
		}

		/// <summary>
		/// Each domain has its own try block, so a failing domain sets problemOccurred and is
		/// logged at Error level while later domains are still searched. A group missing from a
		/// domain yields null and is skipped.
		/// </summary>
		public IEnumerable<Principal> SearchUsersInGroupInAllDomains(string groupName, ref bool problemOccurred)
		{
			IEnumerable<Principal> users = new List<Principal>();

			List<string> domains = GetDomains();
			foreach (string domain in domains) 
			{
				try 
				{
					IEnumerable<Principal> usersList = SearchUsersInGroupInSingleDomain(groupName, domain);
					if (usersList != null) 
					{
						users = users.Union(usersList, new PrincipalComparer());
					}
				}
				catch (Exception ex) 
				{
					problemOccurred = true;
					Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to search users in group {0}: {1}", groupName, ex);
				}
			}
			return users;
		}

		/// <summary>
		/// Any exception from the localhost lookup is caught here because
		/// SearchUsersInGroupInSingleDomain has no NoThrow wrapper. Exceptions from the domain
		/// lookup other than ActiveDirectoryObjectNotFoundException propagate.
		/// </summary>
		public IEnumerable<Principal> SearchUsersInGroupFromLocalDomain(string groupName)
		{
			IEnumerable<Principal> results = new List<Principal>();

			IEnumerable<Principal> localhostResults = null;
			try
			{
				localhostResults = SearchUsersInGroupInSingleDomain(groupName, "localhost");
			}
			catch (Exception ex)
			{
				Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to search users in group {0} on localhost: {1}", groupName, ex);
			}
			if (localhostResults != null) 
			{
				results = localhostResults;
			}

			try 
			{
				IEnumerable<Principal> localDomainResults;
				using (Domain computerDomain = Domain.GetComputerDomain())
				{
					localDomainResults = SearchUsersInGroupInSingleDomain(groupName, computerDomain.Name);
				}
				if (localDomainResults != null) {
					results = results.Union(localDomainResults, new PrincipalComparer());
				}
			}
			catch (ActiveDirectoryObjectNotFoundException ex) 
			{
				Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to search users in local domain; fetched only those on localhost.Group {0}:{1}", groupName, ex);
			}

			return results;
		}

		/// <summary>
		/// Resolves the group by SamAccountName through the cache, then expands its members.
		/// Returns null when that domain has no such group.
		/// </summary>
		public IEnumerable<Principal> SearchUsersInGroupInSingleDomain(string groupName, string domainName) 
		{
			GroupPrincipal groupPrincipal = SearchGroupInSingleDomain(groupName, domainName);
			return SearchUsersInGroup(groupPrincipal);
		}

		/// <summary>
		/// The key holds an empty domain and the group's SID, so the same group reached through
		/// different domain names shares one cache entry. A null group returns null before any
		/// lookup.
		/// </summary>
		public IEnumerable<Principal> SearchUsersInGroup(GroupPrincipal groupPrincipal)
		{
			if (groupPrincipal == null) 
			{
				return null;
			}
			
			const CacheType cacheType = CacheType.UsersInGroup;
			string key = GenerateKey(cacheType, "", groupPrincipal.Sid.ToString());
			var users = GetFromCache<List<Principal>>(key);
			if (users == null)
			{
				users = new List<Principal>();
				// Fills users in place through the recursive overload.
				SearchUsersInGroup(groupPrincipal, users);
				if (users.Count() > 0) 
				{
					objectCache.Add(key, users, new DateTimeOffset(DateTime.Now.Add(normalCacheTime)));
				}
				return users;
			}
			else
			{
				return users;
			}
		}

		/// <summary>
		/// Each top-level expansion starts with a fresh set of visited groups.
		/// </summary>
		protected void SearchUsersInGroup(GroupPrincipal groupPrincipal, List<Principal> users)
		{
			SearchUsersInGroup(groupPrincipal, users, new HashSet<string>());
		}

		/// <summary>
		/// Walks nested groups depth first. visitedGroups holds the SIDs of groups already
		/// expanded, so a cycle (A contains B contains A) or a group reached through two parents is
		/// read only once. Users are deduplicated by SamAccountName with a linear scan, and members
		/// that are neither users nor groups are ignored.
		/// </summary>
		private void SearchUsersInGroup(GroupPrincipal groupPrincipal, List<Principal> users, HashSet<string> visitedGroups)
		{
			if (groupPrincipal == null || users == null)
			{
				return;
			}
			try
			{
				// HashSet.Add returns false when the SID is already present, which ends this
				// branch.
				if (!visitedGroups.Add(groupPrincipal.Sid.ToString()))
				{
					return;
				}
				// If enumeration throws a COMException, the users collected so far stay in the
				// list and only a warning is logged.
				using (PrincipalSearchResult<Principal> members = groupPrincipal.GetMembers())
				foreach (Principal member in members)
				{
					if (member is UserPrincipal)
					{
						bool exists = users.FirstOrDefault(u => u.SamAccountName == member.SamAccountName) != null;
						if (exists == false)
						{
							users.Add(member as UserPrincipal);
						}
					}
					else if (member is GroupPrincipal)
					{
						SearchUsersInGroup(member as GroupPrincipal, users, visitedGroups);
					}
				}
			}
			catch (COMException ex)
			{
				//http://support.microsoft.com/kb/303973/en-us
				Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to enumerate principals from group principal '{0}': {1}", groupPrincipal.Name, ex);
			}
		}


		/// <summary>
		/// An empty domainName searches every domain and returns the first match in GetDomains
		/// order, so a forest domain wins over localhost.
		/// </summary>
		public UserPrincipal SearchUser(string samName, string domainName)
		{
			if (string.IsNullOrEmpty(domainName))
			{
				return SearchUserInAllDomains(samName);
			}
			else
			{
				return SearchUserInSingleDomain(samName, domainName);
			}
		}

		public UserPrincipal SearchUserInAllDomains(string samName)
		{
			List<string> domains = GetDomains();
			foreach (string domain in domains) 
			{
				// A failure in one domain is logged by the NoThrow call and the loop moves on to
				// the next.
				UserPrincipal userPrincipal = SearchUserInSingleDomainNoThrow(samName, domain);
				if (userPrincipal != null)
				{
					return userPrincipal;
				}
			}
			return null;
		}

		/// <summary>
		/// Checks the computer's domain first and localhost second, returning the first hit. This
		/// is the reverse of the local group and user list searches, which start with localhost.
		/// </summary>
		public UserPrincipal SearchUserInLocalDomain(string samName)
		{
			try 
			{
				UserPrincipal userPrincipal;
				using (Domain computerDomain = Domain.GetComputerDomain())
				{
					userPrincipal = SearchUserInSingleDomainNoThrow(samName, computerDomain.Name);
				}
				if (userPrincipal != null)
				{
					return userPrincipal;
				}
			}
			catch (ActiveDirectoryObjectNotFoundException)
			{
				// not joined to a domain: this machine is searched below
			}
			var user = SearchUserInSingleDomainNoThrow(samName, "localhost");
			if (user != null)
			{
				return user;
			}
			return null;
		}

		public UserPrincipal SearchUserInSingleDomainNoThrow(string samName, string domainName)
		{
			try
			{
				return SearchUserInSingleDomain(samName, domainName);
			}
			catch (Exception ex)
			{
				Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to find user {1} in domain {0}: {2}", domainName, samName, ex);
				return null;
			}		
		}

		/// <summary>
		/// Finds an exact SamAccountName with FindByIdentity. A null result for a missing user is
		/// not cached, so it is retried on the next call.
		/// </summary>
		public UserPrincipal SearchUserInSingleDomain(string samName, string domainName)
		{
			const CacheType cacheType = CacheType.User;
			string key = GenerateKey(cacheType, domainName, samName);
			UserPrincipal user = GetFromCache<UserPrincipal>(key);
			if (user == null) 
			{
				user = UserPrincipal.FindByIdentity(GetPrincipalContext(domainName), IdentityType.SamAccountName, samName);
				if (user != null) 
				{
					objectCache.Add(key, user, new DateTimeOffset(DateTime.Now.Add(normalCacheTime)));
				}
			}
			return user;
		}

		public GroupPrincipal SearchGroup(string samName, string domainName)
		{
			if (string.IsNullOrEmpty(domainName))
			{
				return SearchGroupInAllDomains(samName);
			}
			else
			{
				return SearchGroupInSingleDomain(samName, domainName);
			}
		}

		public GroupPrincipal SearchGroupInAllDomains(string samName)
		{
			List<string> domains = GetDomains();
			foreach (string domain in domains) 
			{
				GroupPrincipal group = SearchGroupInSingleDomainNoThrow(samName, domain);
				if (group != null)
				{
					return group;
				}
			}
			return null;
		}

		/// <summary>
		/// PrincipalOperationException is logged only at Verbose level and any other exception at
		/// Warning; both return null.
		/// </summary>
		public GroupPrincipal SearchGroupInSingleDomainNoThrow(string samName, string domainName)
		{
			try
			{
				return SearchGroupInSingleDomain(samName, domainName);
			}
			catch (PrincipalOperationException ex)
			{
				//Log PrincipalOperationException in verbose level - in most cases exception means that the group
				//was not found in the domain, it's normal and doesn't require Information level notification.
				Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "SearchGroupInSingleDomain threw PrincipalOperationException for group {1} in domain {0}: {2}", domainName, samName, ex);
				return null;
			}
			catch (Exception ex)
			{
				Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to find group {1} in domain {0}: {2}", domainName, samName, ex);
				return null;
			}
		}

		/// <summary>
		/// Logs every call at Information level, whether or not the cache hits. Otherwise mirrors
		/// SearchUserInSingleDomain with the Group cache type.
		/// </summary>
		public GroupPrincipal SearchGroupInSingleDomain(string samName, string domainName)
		{
			Log.Trace.TraceEvent(TraceEventType.Information, 0, "Searching group in single domain: {0} - {1}", samName, domainName);
			const CacheType cacheType = CacheType.Group;
			string key = GenerateKey(cacheType, domainName, samName);
			GroupPrincipal group = GetFromCache<GroupPrincipal>(key);
			if (group == null) 
			{
				group = GroupPrincipal.FindByIdentity(GetPrincipalContext(domainName), IdentityType.SamAccountName, samName);
				if (group != null) 
				{
					objectCache.Add(key, group, new DateTimeOffset(DateTime.Now.Add(normalCacheTime)));
				}
			}
			return group;
		}
	

		/// <summary>
		/// Returns domains from current forest (including forest root). For local
		/// computer appends 'localhost' in the end of list.
		/// </summary>
		public List<string> GetDomains()
		{
			// The list is cached for an hour under a fixed key, so changes to the forest's domains
			// show up only after it expires.
			var domains = GetFromCache<List<string>>("domainsList");
			if (domains == null)
			{
				domains = SearchDomains();
				// If another caller stored the list first, Add leaves that entry in place and this
				// call still returns its own list.
				objectCache.Add("domainsList", domains, new DateTimeOffset(DateTime.Now.Add(longCacheTime)));
			}
			return domains;
		}

		/// <summary>
		/// Forms the first part of each cache key, so a single group "Group_corp_x" stays apart
		/// from a group search "Groups_corp_x".
		/// </summary>
		protected enum CacheType
		{
			Group,
			User,
			Groups,
			Users,
			UsersInGroup,
		}

		/// <summary>
		/// Joins type, domain and name with underscores; enum values format as their names.
		/// </summary>
		protected string GenerateKey(CacheType type, string domain, string name)
		{
			return string.Format("{0}_{1}_{2}", type, domain, name);
		}

		/// <summary>
		/// Collects the name of each domain in the current forest and disposes each Domain after
		/// use. The finally block appends "localhost" so it is always last. If the forest cannot be
		/// reached (ActiveDirectoryOperationException), the list holds only "localhost"; other
		/// exceptions still propagate after it is added.
		/// </summary>
		protected List<string> SearchDomains()
		{
			List<string> domains = new List<string>();
			try
			{
				using (Forest forest = Forest.GetCurrentForest())
				{
					foreach (var domain in forest.Domains)
					{
						domains.Add((domain as Domain).Name);
						(domain as Domain).Dispose();
					}
				}
			}
			catch (ActiveDirectoryOperationException ex)
			{
				Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to search domains: {0}. Only localhost will be considered.", ex);
			}
			finally 
			{
				domains.Add("localhost");
			}
			return domains;
		}

		/// <summary>
		/// A missing key makes the indexer return null. A stored value of another type makes the
		/// cast throw, which also returns null, so callers treat both as a cache miss.
		/// </summary>
		protected T GetFromCache<T>(string key) where T : class
		{
			try 
			{
				return (T)objectCache[key];
			}
			catch 
			{
				return default(T);
			}
		}

		/// <summary>
		/// Local names map to the machine's own account store (ContextType.Machine); any other name
		/// is used as a domain name.
		/// </summary>
		protected PrincipalContext GetPrincipalContext(string domainName)
		{
			if (IsLocalMachine(domainName) == false)
			{
				return new PrincipalContext(ContextType.Domain, domainName);
			}
			else
			{
				return new PrincipalContext(ContextType.Machine);				
			}
		}

		protected bool IsLocalMachine(string domainName)
		{
			return String.IsNullOrEmpty(domainName) || 
				String.Compare(domainName, Environment.MachineName, true) == 0 ||
				String.Compare(domainName, "localhost", true) == 0 ||
				String.Compare(domainName, "127.0.0.1", true) == 0;
		}
	}
}
