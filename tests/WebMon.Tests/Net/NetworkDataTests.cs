/*
 * Exercises the network services that a MEF container composes from the assembly holding
 * NetworkData. The areas covered are IPv4 range text parsing and validation, lookup of users and
 * groups on this machine and on a domain, and listing of accounts made with shell commands. They
 * also cover how those accounts carry through the V2013-to-V2015 settings conversion, and how
 * network adapters are enumerated. The container is static, so it is built once and shared by
 * every test in the class, each of which asks it for INetwork or INetworkDevicesManager.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.Caching;
using WebMon.Common.Data;
using WebMon.Common.Interfaces;
using WebMon.Net;
using WebMon.Tests.V2013SR1ToV2015;
using WebMon.Upgrade.ConvertV2013SR1ToV2015;
using Xunit;
using V2013 = WebMon.Upgrade.SettingsContainerV2013SR1;
using V2015 = WebMon.Upgrade.SettingsContainerV2015;

namespace WebMon.Tests.Net
{
    /// <summary>
    /// 016's MEF exports, as the service composes them.
    /// </summary>
    public class NetworkDataTests
    {
        private static readonly CompositionContainer Container = new CompositionContainer(new AssemblyCatalog(typeof(NetworkData).Assembly));

        /// <summary>
        /// Asks the container on every access rather than keeping the export in a field.
        /// </summary>
        private static INetwork Network => Container.GetExportedValue<INetwork>();

        [Theory]
        [InlineData("10.0.0.5", "10.0.0.5", "10.0.0.5")]
        [InlineData("10.0.0.1 - 10.0.1.9", "10.0.0.1", "10.0.1.9")]
        [InlineData("10.0.0.1-20", "10.0.0.1", "10.0.0.20")]
        [InlineData("192.168.1.77/24", "192.168.1.0", "192.168.1.255")]
        [InlineData("10.1.*", "10.1.0.0", "10.1.255.255")]
        [InlineData("10.0.0.5/32", "10.0.0.5", "10.0.0.5")]
        public void ParseIpv4MultiFormat_GivesTheRangeOfEachForm(string text, string start, string end)
        {
            Assert.True(Network.ValidateIpv4MultiFormat(text));
            var range = Network.ParseIpv4MultiFormat(text);
            // Joining both ends into one string makes a failure show the whole range at once.
            Assert.Equal(start + "-" + end, range.StartAddress + "-" + range.EndAddress);
        }

        [Theory]
        [InlineData("10.0.0.9-10.0.0.1")]   // start after end
        [InlineData("10.0.0.1-2-3")]        // dash with three parts
        [InlineData("10.0.0.1-300")]        // dash end byte out of range
        [InlineData("10.0.0.0/8/1")]        // CIDR with three parts
        [InlineData("10.0.0.0/x")]          // CIDR prefix not a number
        [InlineData("10.*.1.*")]            // two wildcards
        [InlineData("1.2.3.4.*")]           // wildcard with five parts
        [InlineData("10.0.0.300")]          // single address out of range
        public void InvalidRanges_AreRejected(string text)
        {
            Assert.False(Network.ValidateIpv4MultiFormat(text));
            // Any exception type passes; only a refusal to parse what validation rejects is
            // required.
            Assert.ThrowsAny<Exception>(() => Network.ParseIpv4MultiFormat(text));
        }

        [Fact]
        public void UsersAndGroups_AreAnsweredFromTheDirectory()
        {
            // Eight hex characters of a new GUID make every account and group name unique to this
            // run.
            var id = Guid.NewGuid().ToString("N").Substring(0, 8);
            var machine = new PrincipalContext(ContextType.Machine);
            var user = new UserPrincipal(machine) { SamAccountName = "u" + id, EmailAddress = "u" + id + "@example.org" };
            user.Save();
            var group = new GroupPrincipal(machine) { SamAccountName = "g" + id };
            group.Members.Add(user);
            group.Save();
            // Principals in this context are later addressed with an "@corp.example" suffix, while
            // machine principals are looked up by bare name.
            var corp = new PrincipalContext(ContextType.Domain, "corp.example");
            new UserPrincipal(corp) { SamAccountName = "e" + id, EmailAddress = "erin@corp.example" }.Save();
            new GroupPrincipal(corp) { SamAccountName = "d" + id }.Save();

            Assert.Contains(Network.LoadUsers(), u => u.Name == "u" + id && u.Type == NetworkEntityType.User && u.Sid == user.Sid.ToString());
            Assert.Contains(Network.LoadGroups(), g => g.Name == "g" + id && g.Type == NetworkEntityType.Group);
            Assert.Equal(NetworkEntityType.Group, Network.ValidateUserOrGroup("g" + id).Type);
            Assert.True(Network.ValidateUserOrGroup("u" + id).IsLocal);
            // An unknown name yields null rather than an exception.
            Assert.Null(Network.ValidateUserOrGroup("nobody" + id));
            Assert.Equal("u" + id, Network.LoadUsersInGroup("g" + id).Single().Name);
            Assert.Equal("u" + id + "@example.org", Network.GetUserEmail("u" + id));
            Assert.Equal("erin@corp.example", Network.GetUserEmail("e" + id + "@corp.example"));
            Assert.Equal(NetworkEntityType.Group, Network.ValidateUserOrGroup("d" + id + "@corp.example").Type);
        }

        /// <summary>
        /// The two groups contain each other, so the member lookup has to end despite the cycle and
        /// still report the user exactly once, as Single requires.
        /// </summary>
        [Fact]
        public void UsersInGroupsThatContainEachOther_AreFoundOnce()
        {
            var id = Guid.NewGuid().ToString("N").Substring(0, 8);
            var machine = new PrincipalContext(ContextType.Machine);
            var user = new UserPrincipal(machine) { SamAccountName = "u" + id };
            var outer = new GroupPrincipal(machine) { SamAccountName = "o" + id };
            var inner = new GroupPrincipal(machine) { SamAccountName = "i" + id };
            outer.Members.Add(inner);
            inner.Members.Add(outer);
            inner.Members.Add(user);
            foreach (var principal in new Principal[] { user, outer, inner }) principal.Save();

            Assert.Equal("u" + id, Network.LoadUsersInGroup("o" + id).Single().Name);
        }

        /// <summary>
        /// Runs the command through sh -c wrapped in double quotes and waits for it to exit, so the
        /// command itself must contain no double quotes; its exit code is not read.
        /// </summary>
        static void Sh(string command)
        {
            using (var p = Process.Start("sh", "-c \"" + command + "\"")) p.WaitForExit();
        }

        [Fact]
        public void AccountsOfThisMachine_AreListedAndKeptAsPolicySources()
        {
            var id = Guid.NewGuid().ToString("N").Substring(0, 8);
            string user = "lu" + id, group = "lg" + id;
            // Creates a local group and user with the system tools and adds the user to the group,
            // so the listing calls see real accounts.
            Sh($"groupadd {group} && useradd {user} && usermod -aG {group} {user}");
            // 001 keeps each "*" search for two minutes: cleared here and at the end for the other test that lists.
            foreach (var key in MemoryCache.Default.Select(e => e.Key).ToList()) MemoryCache.Default.Remove(key);
            // The finally block removes the accounts and clears the cache again even when an
            // assertion fails.
            try
            {
                Assert.Contains(Network.LoadUsers(), u => u.Name == user);
                Assert.Contains(Network.LoadGroups(), g => g.Name == group);
                Assert.Equal(user, Network.LoadUsersInGroup(group).Single().Name);
                using (var folder = new InstallFolder2013())
                {
                    // A user row and a group row under the same policy id feed the V2013 settings
                    // that the converter then turns into V2015 filters.
                    folder.Insert("tb_VirusScanningPoliciesUsers", "parent_id, name, item_type", "55555555-0000-0000-0000-000000000005", user, "user");
                    folder.Insert("tb_VirusScanningPoliciesUsers", "parent_id, name, item_type", "55555555-0000-0000-0000-000000000005", group, "group");
                    var old = new V2013.SettingsContainer();
                    old.LoadFromPath(folder.Root);
                    var converted = new V2015.SettingsContainer();
                    new Converter(folder.Root).Convert(old, converted);
                    var source = converted.Data.Policies.First(r => r.RuleInfo.Name == "Scanning").Source;
                    // The as cast with ?. turns source entries of other filter types into null
                    // instead of throwing.
                    Assert.Contains(source, s => (s as V2015.UserFilter)?.Name == user);
                    Assert.Contains(source, s => (s as V2015.GroupFilter)?.Name == group);
                }
            }
            finally
            {
                Sh($"userdel {user}; groupdel {group}");
                foreach (var key in MemoryCache.Default.Select(e => e.Key).ToList()) MemoryCache.Default.Remove(key);
            }
        }

        [Fact]
        public void GetNetworkDevices_ListsAdaptersWithIpv4AddressesButNotLoopback()
        {
            // ToList enumerates the devices once, so the name comparison and the per-device checks
            // see the same snapshot.
            var devices = Container.GetExportedValue<INetworkDevicesManager>().GetNetworkDevices().ToList();

            // The expected names are the non-loopback interfaces with at least one IPv4 unicast
            // address, in the order the platform lists them; Assert.Equal on sequences also checks
            // that order.
            var expected = NetworkInterface.GetAllNetworkInterfaces()
                .Where(i => i.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Where(i => i.GetIPProperties().UnicastAddresses.Any(a => a.Address.AddressFamily == AddressFamily.InterNetwork))
                .Select(i => i.Name);
            Assert.Equal(expected, devices.Select(d => d.DeviceName));
            Assert.All(devices, d => Assert.NotEmpty(d.DeviceIps));
            Assert.DoesNotContain(devices, d => d.DeviceIps.Contains("127.0.0.1"));
        }
    }
}
