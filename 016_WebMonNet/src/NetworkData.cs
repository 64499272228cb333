/*
 * Gives the application directory lookups and SQL Server discovery. User, group and e-mail queries
 * split a principal name into account and domain, ask ActiveDirectory, and convert the principals
 * to NetworkEntityData. Any failure is logged and becomes a null or empty result. SQL Server
 * instances are found by a background task whose result is cached for an hour; a ManualResetEvent
 * makes callers wait while a load runs, and a lock guards the cached list and its timestamp.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Linq;
using System.ComponentModel.Composition;
using System.DirectoryServices.AccountManagement;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using WebMon.Common;
using WebMon.Common.Data;
using WebMon.Upgrade.Common;

namespace WebMon.Net
{
    /// <summary>
    /// MEF creates one shared instance, so every importer sees the same SQL Server cache and wait
    /// event.
    /// </summary>
    [Export(typeof(WebMon.Common.Interfaces.INetwork))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class NetworkData : WebMon.Common.Interfaces.INetwork, IDisposable
    {
        /// <summary>
        /// Last SQL Server list; null until the first load completes, then replaced only under
        /// serversSyncObj.
        /// </summary>
        private IEnumerable<SqlServerData> sqlServers;

        /// <summary>
        /// Starts signaled so the first caller does not block. It is reset while a load runs and
        /// set again when the load task ends, even if that task fails.
        /// </summary>
        private ManualResetEvent serversSyncEvent = new ManualResetEvent(true);

        private object serversSyncObj = new object();

        private static TimeSpan refreshInterval = TimeSpan.FromMinutes(60);

        /// <summary>
        /// Bounds each of the two waits in GetSqlServerList, so one call can block for about four
        /// minutes.
        /// </summary>
        private static TimeSpan waitTime = TimeSpan.FromMinutes(2);

        /// <summary>
        /// MinValue makes the first age check in LoadSqlServers always ask for a load.
        /// </summary>
        private DateTime lastServersRefresh = DateTime.MinValue;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.serversSyncEvent.Dispose();
            }
        }
        
        /// <summary>
        /// Returns every directory user, or null after logging a failure, so callers must tell null
        /// (failed) apart from an empty list (none found).
        /// </summary>
        public IEnumerable<NetworkEntityData> LoadUsers()
        {
            Log.Trace.TraceEvent(global::System.Diagnostics.TraceEventType.Information, 0, "Loading network users");
            try
            {
                ActiveDirectory ad = ActiveDirectory.CreateInstance();
                // The localDomainOnly setting chooses between searching the local domain and
                // searching all domains, both with the "*" pattern.
                var usersData = Properties.Settings.Default.localDomainOnly ? ad.SearchUsersInLocalDomain("*") : ad.SearchUsers("*");
                Log.Trace.TraceEvent(global::System.Diagnostics.TraceEventType.Information, 0, "Network users loaded, count {0}", usersData.Count());
                // ToList runs the conversion inside the try, so a principal that fails to convert
                // is caught and logged here.
                return ConvertPrincipalsToNetworkEntities(usersData).ToList();
            }
            catch(global::System.Exception ex)
            {
                Log.Trace.TraceEvent(global::System.Diagnostics.TraceEventType.Error, 0, "Failed to load network users: {0}", ex);
            }
            return null;
        }

        public IEnumerable<NetworkEntityData> LoadGroups()
        {
            Log.Trace.TraceEvent(global::System.Diagnostics.TraceEventType.Information, 0, "Loading network groups");
            try
            {
                ActiveDirectory ad = ActiveDirectory.CreateInstance();
                var groupsData = Properties.Settings.Default.localDomainOnly ? ad.SearchGroupsInLocalDomain("*") : ad.SearchGroups("*");
                Log.Trace.TraceEvent(global::System.Diagnostics.TraceEventType.Information, 0, "Network groups retrieved, count {0}", groupsData.Count());
                // Unlike LoadUsers, this returns the lazy Select, so conversion runs when the
                // caller enumerates, outside this try.
                return ConvertPrincipalsToNetworkEntities(groupsData);
            }
            catch (global::System.Exception ex)
            {
                Log.Trace.TraceEvent(global::System.Diagnostics.TraceEventType.Error, 0, "Failed to load network groups: {0}", ex);
            }
            return null;
        }

        /// <summary>
        /// Tries the name as a user first and only then as a group. Both lookups swallow their
        /// errors, so null means either not found or failed.
        /// </summary>
        public NetworkEntityData ValidateUserOrGroup(string name)
        {
            NetworkEntityData principal = ValidateUser(name);
            if(principal == null)
                principal = ValidateGroup(name);
            return principal;
        }

        public NetworkEntityData ValidateGroup(string name)
        {
            Log.Trace.TraceEvent(global::System.Diagnostics.TraceEventType.Information, 0, "Validating group: {0}", name);
            try
            {
                string domainName, samName;
                SplitPrincipalName(name, out samName, out domainName);

                ActiveDirectory ad = ActiveDirectory.CreateInstance();
                var group = ad.SearchGroup(samName, domainName);
                if (group != null)
                {
                    var result = ConvertPrincipalToNetworkEntity(group, true);
                    Log.Trace.TraceEvent(global::System.Diagnostics.TraceEventType.Information, 0, "Returning result: {0}", result);
                    return result;
                }
            }
            catch (global::System.Exception ex)
            {
                Log.Trace.TraceEvent(global::System.Diagnostics.TraceEventType.Error, 0, "Failed to validate group: {0}", ex);
            }
            return null;
        }

        public NetworkEntityData ValidateUser(string name)
        {
            Log.Trace.TraceEvent(global::System.Diagnostics.TraceEventType.Information, 0, "Validating username: {0}", name);
            try
            {
                string domainName, samName;
                SplitPrincipalName(name, out samName, out domainName);

                ActiveDirectory ad = ActiveDirectory.CreateInstance();
                // Here the account part is searched within the parsed domain, which is empty when
                // the name carries no domain.
                var user = ad.SearchUser(samName, domainName);
                if(user != null)
                {
                    var result = ConvertPrincipalToNetworkEntity(user, true);
                    Log.Trace.TraceEvent(global::System.Diagnostics.TraceEventType.Information, 0, "Returning result: {0}", result);
                    return result;
                }
            }
            catch (global::System.Exception ex)
            {
                Log.Trace.TraceEvent(global::System.Diagnostics.TraceEventType.Error, 0, "Failed to validate user: {0}", ex);
            }
            return null;
        }

        /// <summary>
        /// Asks every known domain for the user and collects the names of the domains that have it.
        /// There is no try here, so an error from GetDomains reaches the caller, while each
        /// per-domain lookup uses the no-throw search.
        /// </summary>
        public IEnumerable<string> GetUserDomains(string username)
        {
            var result = new List<string>();

            var ad = ActiveDirectory.CreateInstance();
            var domains = ad.GetDomains();
            foreach (var domain in domains)
            {
                var p = ad.SearchUserInSingleDomainNoThrow(username, domain);
                if(p != null)
                {
                    result.Add(domain);
                }
            }

            return result;
        }

        private static NetworkEntityData ConvertPrincipalToNetworkEntity(Principal principal, bool setLocal = false)
        {
            // IsLocal is true only when setLocal is set and the principal lives in the machine
            // context. Groups get an empty Email and the Group type.
            return new NetworkEntityData
                {
                    Name = principal.SamAccountName,
                    IsLocal = setLocal ? principal.ContextType == ContextType.Machine : false,
                    Sid = principal.Sid.ToString(),
                    Email = principal is UserPrincipal ? (principal as UserPrincipal).EmailAddress : string.Empty,
                    Type = principal is UserPrincipal ? NetworkEntityType.User : NetworkEntityType.Group,
                };
        }

        private static IEnumerable<NetworkEntityData> ConvertPrincipalsToNetworkEntities(IEnumerable<Principal> principals)
        {
            // Deferred: nothing converts until the result is enumerated, and IsLocal is always
            // false on this path.
            return principals.Select(p => ConvertPrincipalToNetworkEntity(p, false));
        }        

        /// <summary>
        /// Splits DOMAIN\name or name@domain into its parts; a bare name gives that name and an
        /// empty domain. Null or whitespace input leaves both outputs null.
        /// </summary>
        private void SplitPrincipalName(string principalName, out string samName, out string domainName)
        {
            samName = null;
            domainName = null;
            if (!string.IsNullOrWhiteSpace(principalName))
            {
                var re = new Regex(@"((?<Domain>.*)\\(?<Name>.*))|((?<Name>.*)\@(?<Domain>.*))|(?<Name>[^@\\]+)");
                var matches = re.Match(principalName);
                if(matches.Success)
                {
                    domainName = matches.Groups["Domain"].Value;
                    samName = matches.Groups["Name"].Value;
                }
            }
            Log.Trace.TraceEvent(global::System.Diagnostics.TraceEventType.Verbose, 0, "Retrieved domain: {0}, name: {1} from: {2}", domainName, samName, principalName);
        }

        /// <summary>
        /// Overload that discards the problem flag; null still signals failure.
        /// </summary>
        public IEnumerable<WebMon.Common.Data.NetworkEntityData> LoadUsersInGroup(string groupName)
        {
            bool isProblem = false;
            return LoadUsersInGroup(groupName, ref isProblem);
        }

        public IEnumerable<WebMon.Common.Data.NetworkEntityData> LoadUsersInGroup(string groupName, ref bool problemOccurred)
        {
            using (new ActivityTracerScope(Log.Trace, "Loading users for group"))
            {
                Log.Trace.TraceEvent(global::System.Diagnostics.TraceEventType.Verbose, 0, "Loading users from group: {0}", groupName);
                try
                {
                    string domainName, name;
                    // The outputs land swapped relative to the local names: domainName receives
                    // the account name and name receives the domain. SearchUsersInGroup therefore
                    // gets the account first and the domain second, and the local-domain search
                    // gets only the account name.
                    SplitPrincipalName(groupName, out domainName, out name);
                    ActiveDirectory ad = ActiveDirectory.CreateInstance();
                    // Only the all-domains branch receives problemOccurred; the local-domain
                    // branch leaves it untouched unless the catch below runs.
                    var usersData = Properties.Settings.Default.localDomainOnly ? ad.SearchUsersInGroupFromLocalDomain(domainName) : ad.SearchUsersInGroup(domainName, name, ref problemOccurred);
                    return ConvertPrincipalsToNetworkEntities(usersData);
                }
                catch (Exception ex)
                {
                    // Any failure sets the flag and falls through to return null. The flag is
                    // never cleared, so a true value passed in stays true.
                    problemOccurred = true;
                    Log.Trace.TraceEvent(global::System.Diagnostics.TraceEventType.Error, 0, "Failed to load users from given group: {0}", ex);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the user's e-mail address, or an empty string when the user is not found or the
        /// lookup throws.
        /// </summary>
        public string GetUserEmail(string name)
        {
            Log.Trace.TraceEvent(global::System.Diagnostics.TraceEventType.Verbose, 0, "Geting user email");
            string email = string.Empty;
            try
            {
                string domainName, samName;
                SplitPrincipalName(name, out samName, out domainName);
                ActiveDirectory ad = ActiveDirectory.CreateInstance();
                var principal = Properties.Settings.Default.localDomainOnly ? ad.SearchUserInLocalDomain(samName) : ad.SearchUser(samName, domainName);
                if (principal != null)
                {
                    Log.Trace.TraceEvent(global::System.Diagnostics.TraceEventType.Verbose, 0, "User email retrieved: {0}", principal.EmailAddress);
                    return principal.EmailAddress;
                }
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(global::System.Diagnostics.TraceEventType.Error, 0, "Failed to get the email address: {0}", ex);
            }
            return email;
        }

        /// <summary>
        /// First waits for any load already running, then refreshes if the cache is missing or
        /// stale. Null comes back if either wait times out, while a timed-out load keeps running
        /// and fills the cache for a later call.
        /// </summary>
        public IEnumerable<SqlServerData> GetSqlServerList()
        {
            using (new ActivityTracerScope(Log.Trace, "Loading sql servers"))
            {
                if (this.serversSyncEvent.WaitOne(waitTime) && this.LoadSqlServers(waitTime))
                {
                    lock (this.serversSyncObj)
                    {
                        Log.Trace.TraceEvent(global::System.Diagnostics.TraceEventType.Verbose, 0, "Sql servers retrieved: {0}", sqlServers != null ? string.Join(", ", sqlServers) : "null");
                        return this.sqlServers;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Never returns null: on failure it logs and returns whatever rows were collected before
        /// the exception, possibly none.
        /// </summary>
        private static IEnumerable<SqlServerData> LoadSqlServersHelper()
        {
            var list = new List<SqlServerData>();
            try
            {
                DataTable table = SqlDataSourceEnumerator.Instance.GetDataSources();
                foreach (DataRow row in table.Rows)
                {
                    //workaround: ignore unnamed instances
                    string instanceName = row["InstanceName"].ToString();
                    if (!string.IsNullOrEmpty(instanceName))
                    {
                        // ToString on a DBNull ServerName or Version yields an empty string rather
                        // than throwing.
                        SqlServerData serverInstance = new SqlServerData { ServerName = row["ServerName"].ToString(), InstanceName = instanceName, Version = row["Version"].ToString() };
                        list.Add(serverInstance);
                    }
                }
                Log.Trace.TraceEvent(global::System.Diagnostics.TraceEventType.Verbose, 0, "Sql servers retrieved: {0}", string.Join<SqlServerData>(", ", list));
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(global::System.Diagnostics.TraceEventType.Error, 0, "LoadSqlServersHelper thrown an exception: {0}", ex);
            }
            return list;
        }

        

        /// <summary>
        /// Opens a connection to the instance and lists its databases. SQL or connection-state
        /// errors are logged and yield an empty list, while other exceptions reach the caller.
        /// </summary>
        public IEnumerable<string> GetDatabaseList(string serverInstance, string username, string password)
        {
            using (new ActivityTracerScope(Log.Trace, string.Format("Getting database list for server: {0}, username: {1}", serverInstance, username)))
            {
                var list = new List<string>();
                string connectionString = GetConnectionString(serverInstance, username, password);

                try
                {
                    using (SqlConnection conn = new SqlConnection(connectionString))
                    {
                        conn.Open();
                        // The first column of each schema row is read as the database name; the
                        // column check keeps row[0] from throwing on a table with no columns.
                        DataTable dtbs = conn.GetSchema("Databases");
                        if (dtbs.Columns.Count > 0)
                        {
                            foreach (DataRow row in dtbs.Rows)
                            {
                                list.Add(row[0].ToString());
                            }
                        }
                    }
                }
                catch (InvalidOperationException ex)
                {
                    Log.Trace.TraceEvent(global::System.Diagnostics.TraceEventType.Error, 0, "GetDatabaseList thrown an invalid operation exception: {0}", ex);
                }
                catch (SqlException ex)
                {
                    Log.Trace.TraceEvent(global::System.Diagnostics.TraceEventType.Error, 0, "GetDatabaseList thrown an sql exception: {0}", ex);
                }

                Log.Trace.TraceEvent(global::System.Diagnostics.TraceEventType.Verbose, 0, "Databases retrieved: {0}", string.Join(", ", list));
                return list;
            }
        }

        /// <summary>
        /// Empty credentials make GetConnectionString choose Windows integrated security.
        /// </summary>
        public IEnumerable<string> GetDatabaseList(string serverInstance)
        {
            return GetDatabaseList(serverInstance, "", "");
        }

        /// <summary>
        /// Example: server SRV\SQLEXPRESS with a blank or whitespace user gives "Data
        /// Source=SRV\SQLEXPRESS;Integrated Security=True". A user such as "sa" adds User ID and
        /// Password entries instead, and a null password becomes empty.
        /// </summary>
        private static string GetConnectionString(string serverInstance, string username, string password)
        {
            var builder = new SqlConnectionStringBuilder { DataSource = serverInstance ?? string.Empty };
            if (string.IsNullOrWhiteSpace(username))
            {
                builder.IntegratedSecurity = true;
            }
            else
            {
                builder.UserID = username;
                builder.Password = password ?? string.Empty;
            }
            return builder.ConnectionString;
        }

        /// <summary>
        /// Reports only whether IPRangeHelper can parse the text; the parsed range is discarded.
        /// </summary>
        public bool ValidateIpv4MultiFormat(string value)
        {
            WebMon.Common.Data.IPRange ipRange;
            return IPRangeHelper.TryParse(value, out ipRange);
        }

        public WebMon.Common.Data.IPRange ParseIpv4MultiFormat(string value)
        {
            return IPRangeHelper.Parse(value);
        }

        /// <summary>
        /// Starts a reload when nothing is cached or the last refresh is older than
        /// refreshInterval; for example, a refresh at 10:00 is reused until 11:00. Otherwise it
        /// reports success at once. Resetting the event before starting makes later callers block
        /// in GetSqlServerList until the task sets it.
        /// </summary>
        private bool LoadSqlServers(TimeSpan timeToWait)
        {
            if (this.sqlServers == null || this.lastServersRefresh.Add(NetworkData.refreshInterval) < DateTime.Now)
            {
                this.serversSyncEvent.Reset();
                return this.StartLoadingSqlServersAndWait(timeToWait);
            }
            return true;
        }

        /// <summary>
        /// Runs discovery on a thread-pool task and waits up to timeToWait; Wait returns false on
        /// timeout without stopping the task.
        /// </summary>
        private bool StartLoadingSqlServersAndWait(TimeSpan timeToWait)
        {
            var oper = Task.Factory.StartNew(() =>
            {
                try
                {
                    var sqlServers = LoadSqlServersHelper();
                    lock (this.serversSyncObj)
                    {
                        if (sqlServers != null)
                        {
                            this.sqlServers = sqlServers;
                        }
                        // The timestamp is updated even when no instance is found, so an empty
                        // result is also kept for the full refresh interval.
                        this.lastServersRefresh = DateTime.Now;
                    }
                }
                finally
                {
                    // Set in finally so waiters are released even if the load throws; otherwise
                    // every later GetSqlServerList call would time out.
                    this.serversSyncEvent.Set();
                }
            });
            return oper.Wait(timeToWait);
        }
    }
}
