/*
 * Stand-in for System.DirectoryServices.AccountManagement (not in Mono): the members that
 * 001's ActiveDirectory.cs/NetworkData.cs and 016's NetworkData.cs call, plus Principal.Save and
 * GroupPrincipal.Members, through which a test or example seeds the directory (DirectoryStore); the
 * machine context also holds this machine's own users and groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Text.RegularExpressions;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType { Machine, Domain }

    public enum IdentityType { SamAccountName }

    public class PrincipalOperationException : Exception
    {
        public PrincipalOperationException(string message) : base(message) { }
    }

    public class PrincipalContext : IDisposable
    {
        public PrincipalContext(ContextType contextType) : this(contextType, null) { }

        public PrincipalContext(ContextType contextType, string name)
        {
            ContextType = contextType;
            Name = DirectoryStore.StoreName(contextType, name);
        }

        public ContextType ContextType { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// Releases nothing here; the library's context holds a connection to the store, which
        /// Dispose closes.
        /// </summary>
        public void Dispose() { }
    }

    public abstract class Principal : IDisposable
    {
        private static int nextRid = 1000;
        private string name;

        protected Principal(PrincipalContext context)
        {
            Context = context;
        }

        public PrincipalContext Context { get; private set; }

        public ContextType ContextType { get { return Context.ContextType; } }

        public string SamAccountName { get; set; }

        public string Name { get { return name ?? SamAccountName; } set { name = value; } }

        public SecurityIdentifier Sid { get; internal set; }

        /// <summary>Stores the principal in its context's directory (a new one gets a SID).</summary>
        public void Save()
        {
            if (Sid == null)
            {
                // The SID is made here from a hash of the context name and a counter starting at
                // 1001, whereas the library leaves it to the directory that creates the account.
                uint domainId = (uint)Context.Name.ToLowerInvariant().Aggregate(17, (h, c) => h * 31 + c);
                Sid = new SecurityIdentifier(string.Format("S-1-5-21-{0}-{1}", domainId, System.Threading.Interlocked.Increment(ref nextRid)));
            }
            DirectoryStore.Add(Context.Name, this);
        }

        public void Dispose() { }

        internal bool Matches(Principal filter)
        {
            if (filter.SamAccountName == null) return true;
            var pattern = "^" + Regex.Escape(filter.SamAccountName).Replace(@"\*", ".*") + "$";
            return SamAccountName != null && Regex.IsMatch(SamAccountName, pattern, RegexOptions.IgnoreCase);
        }

        protected static T FindByIdentity<T>(PrincipalContext context, string identityValue) where T : Principal
        {
            // Like the directory, "DOMAIN\name" is accepted for a SAM account name.
            var sam = identityValue.Substring(identityValue.LastIndexOf('\\') + 1);
            // When several principals match, this stub gives the first, where the library throws
            // MultipleMatchesException.
            return DirectoryStore.Principals(context.Name).OfType<T>()
                .FirstOrDefault(p => string.Equals(p.SamAccountName, sam, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class UserPrincipal : Principal
    {
        public UserPrincipal(PrincipalContext context) : base(context) { }

        public string EmailAddress { get; set; }

        public static UserPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue)
        {
            return FindByIdentity<UserPrincipal>(context, identityValue);
        }
    }

    public class GroupPrincipal : Principal
    {
        public GroupPrincipal(PrincipalContext context) : base(context)
        {
            Members = new List<Principal>();
        }

        public ICollection<Principal> Members { get; private set; }

        public PrincipalSearchResult<Principal> GetMembers()
        {
            return new PrincipalSearchResult<Principal>(Members.ToList());
        }

        public static GroupPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue)
        {
            return FindByIdentity<GroupPrincipal>(context, identityValue);
        }
    }

    /// <summary>A search's result: the principals found; disposing it releases nothing here.</summary>
    public class PrincipalSearchResult<T> : IEnumerable<T>, IDisposable
    {
        private readonly List<T> found;

        public PrincipalSearchResult(List<T> found)
        {
            this.found = found;
        }

        public IEnumerator<T> GetEnumerator() { return found.GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public void Dispose() { }
    }

    public class PrincipalSearcher : IDisposable
    {
        private readonly Principal queryFilter;

        public PrincipalSearcher(Principal queryFilter)
        {
            this.queryFilter = queryFilter;
        }

        /// <summary>Principals of the filter's kind in the filter's context whose SAM name matches it ('*' is a wildcard).</summary>
        public IEnumerable<Principal> FindAll()
        {
            return DirectoryStore.Principals(queryFilter.Context.Name)
                .Where(p => p.GetType() == queryFilter.GetType() && p.Matches(queryFilter)).ToList();
        }

        public void Dispose() { }
    }
}
