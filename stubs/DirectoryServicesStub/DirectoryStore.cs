/*
 * Stand-in for the directory host: the machine's local accounts and the domains' accounts that
 * System.DirectoryServices.AccountManagement would read. The machine's accounts are this machine's
 * users and groups (/etc/passwd, /etc/group), read at each search, beside the principals that
 * Principal.Save() keeps in this process; domains hold only the latter. A context name of null,
 * "localhost" or the machine name is the machine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;

namespace System.DirectoryServices.AccountManagement
{
    internal static class DirectoryStore
    {
        internal const string MachineStore = "localhost";

        private static readonly Dictionary<string, List<Principal>> stores =
            new Dictionary<string, List<Principal>>(StringComparer.OrdinalIgnoreCase);

        internal static string StoreName(ContextType type, string name)
        {
            return type == ContextType.Machine || string.IsNullOrEmpty(name) || name == "127.0.0.1"
                || string.Equals(name, Environment.MachineName, StringComparison.OrdinalIgnoreCase)
                ? MachineStore : name;
        }

        internal static IEnumerable<string> Domains
        {
            get { lock (stores) return stores.Keys.Where(k => k != MachineStore).ToList(); }
        }

        internal static List<Principal> Principals(string store)
        {
            List<Principal> list;
            lock (stores) list = stores.TryGetValue(store, out list) ? list.ToList() : new List<Principal>();
            if (store == MachineStore)
                list.AddRange(LocalAccounts().Where(a => !list.Any(p => p.GetType() == a.GetType()
                    && string.Equals(p.SamAccountName, a.SamAccountName, StringComparison.OrdinalIgnoreCase))).ToList());
            return list;
        }

        /// <summary>
        /// This machine's users and groups; a group's members are those its line lists and the users
        /// whose primary group it is. SIDs follow the uid/gid as Samba maps them (S-1-22-1-uid, S-1-22-2-gid).
        /// </summary>
        private static IEnumerable<Principal> LocalAccounts()
        {
            var machine = new PrincipalContext(ContextType.Machine);
            var passwd = Fields("/etc/passwd");
            var users = new Dictionary<string, UserPrincipal>();
            foreach (var f in passwd)
                users[f[0]] = new UserPrincipal(machine) { SamAccountName = f[0], Sid = new SecurityIdentifier("S-1-22-1-" + f[2]) };
            var groups = Fields("/etc/group").Select(f =>
            {
                var group = new GroupPrincipal(machine) { SamAccountName = f[0], Sid = new SecurityIdentifier("S-1-22-2-" + f[2]) };
                foreach (var name in f[3].Split(',').Concat(passwd.Where(u => u[3] == f[2]).Select(u => u[0])).Distinct())
                    if (users.ContainsKey(name)) group.Members.Add(users[name]);
                return group;
            });
            return users.Values.Cast<Principal>().Concat(groups);
        }

        private static List<string[]> Fields(string file)
        {
            return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split(':')).Where(f => f.Length >= 4).ToList() : new List<string[]>();
        }

        internal static void Add(string store, Principal principal)
        {
            lock (stores)
            {
                List<Principal> list;
                if (!stores.TryGetValue(store, out list)) stores[store] = list = new List<Principal>();
                if (!list.Contains(principal)) list.Add(principal);
            }
        }
    }
}
