/*
 * Stand-in for the directory host: the machine's local accounts and the domains' accounts that
 * System.DirectoryServices.AccountManagement would read. Kept in this process; principals get here
 * through Principal.Save(). A context name of null, "localhost" or the machine name is the machine.
 */
using System;
using System.Collections.Generic;
using System.Linq;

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
            lock (stores)
            {
                List<Principal> list;
                return stores.TryGetValue(store, out list) ? list.ToList() : new List<Principal>();
            }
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
