/*
 * Stand-in for System.DirectoryServices.ActiveDirectory's Forest and Domain, which throw under
 * Mono: the forest holds the domains seeded in DirectoryStore, and the computer's domain is the
 * first of them. With none, they throw as on a machine that is in no domain.
 */
using System;
using System.Collections.ObjectModel;
using System.DirectoryServices.AccountManagement;
using System.Linq;

namespace System.DirectoryServices.ActiveDirectory
{
    public class ActiveDirectoryObjectNotFoundException : Exception
    {
        public ActiveDirectoryObjectNotFoundException(string message) : base(message) { }
    }

    public class ActiveDirectoryOperationException : Exception
    {
        public ActiveDirectoryOperationException(string message) : base(message) { }
    }

    public class DomainCollection : ReadOnlyCollection<Domain>
    {
        internal DomainCollection(Domain[] domains) : base(domains) { }
    }

    public class Domain : IDisposable
    {
        internal Domain(string name) { Name = name; }

        public string Name { get; private set; }

        public static Domain GetComputerDomain()
        {
            var name = DirectoryStore.Domains.FirstOrDefault();
            if (name == null) throw new ActiveDirectoryObjectNotFoundException("The computer is not joined to a domain.");
            return new Domain(name);
        }

        public void Dispose() { }
    }

    public class Forest : IDisposable
    {
        public DomainCollection Domains { get; private set; }

        public static Forest GetCurrentForest()
        {
            var names = DirectoryStore.Domains.ToArray();
            if (names.Length == 0) throw new ActiveDirectoryOperationException("The current security context is not associated with a domain or forest.");
            return new Forest { Domains = new DomainCollection(names.Select(n => new Domain(n)).ToArray()) };
        }

        public void Dispose() { }
    }
}
