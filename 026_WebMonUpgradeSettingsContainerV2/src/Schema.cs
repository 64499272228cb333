/*
 * Declares the data contracts that DataContractSerializer reads and writes for patches, antivirus
 * settings, report filters, traffic statistics, request logs, alerts and search-term data. Each
 * class is a flat bag of public fields or auto-properties with no logic beyond formatting in a few
 * ToString overrides and date truncation in DateRange. Larger results are built by nesting:
 * EntityData holds an EntityInfo plus bandwidth, activity, blocked and security blocks, and the
 * blocked and security blocks nest further detail classes. Every contract carries the same XML
 * namespace, so the class name, member names and that namespace together form the wire format, and
 * changing any of them breaks exchange with existing serialized data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    #region DataDefinitions

    #region Patch manager datadefinitions

    /// <summary>
    /// The members have no explicit Order, so DataContractSerializer writes them alphabetically by
    /// member name rather than in declaration order; renaming a field changes both its element name
    /// and its position in the XML.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class Patch
    {
        [DataMember]
        public Guid Id;

        [DataMember]
        public PatchStatus Status;

        [DataMember]
        public string FailedStatusReason;

        /// <summary>
        /// Holds Guid values, the same type as Id; an empty list and a null list are serialized
        /// differently, the latter as a nil element.
        /// </summary>
        [DataMember]
        public List<Guid> Dependencies;

        /// <summary>
        /// Stored as a plain int with no range check here, as is PatchManagerSettings.Version
        /// below.
        /// </summary>
        [DataMember]
        public int PatchManagerMinRequiredVersion;

        [DataMember]
        public string PatchFileName;

        [DataMember]
        public DateTime PatchDate;

        [DataMember]
        public long PatchSize;

        [DataMember]
        public string TargetProductBuildNumber;

        [DataMember]
        public WebMonVersionType TargetVersionType;

        [DataMember]
        public string PatchDescription;

        [DataMember]
        public string CheckSum;

        [DataMember]
        public OS TargetOperatingSystem;
    }

    /// <summary>
    /// Three members of identity, checksum text and an integer version; as with Patch, they
    /// serialize in alphabetical order because no Order is set.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class PatchManagerSettings
    {
        [DataMember]
        public Guid Id;

        [DataMember]
        public string Checksum;

        [DataMember]
        public int Version;
    }

    /// <summary>
    /// Explicit Order values 0 to 4 fix the XML element order to declaration order, so a new member
    /// needs a higher Order to keep older readers in step; the last three flags each select one
    /// scanning engine, and nothing here stops several from being true at once.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AVScanning
    {
        [DataMember(Order = 0)]
        public bool ShouldUseDownloadWindow { get; set; }

        [DataMember(Order = 1)]
        public bool IsAVScanningEnabled { get; set; }

        [DataMember(Order = 2)]
        public bool ShouldUseBitdefender { get; set; }

        [DataMember(Order = 3)]
        public bool ShouldUseVIPRE { get; set; }

        [DataMember(Order = 4)]
        public bool ShouldUseKaspersky { get; set; }
    }

    #endregion Patch manager data defnitions

    /// <summary>
    /// Identifier and display name pair reused throughout these contracts for users, policies,
    /// applications, computers and other entities.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class EntityInfo
    {
        [DataMember]
        public long Id;

        [DataMember]
        public string Name;
    }

    /// <summary>
    /// Combines one entity's identity with optional metric blocks; any block may be null when a
    /// result does not fill it.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class EntityData
    {
        /// <summary>
        /// Flag set by the producer of the data; nothing in this class ties it to which blocks are
        /// filled.
        /// </summary>
        [DataMember]
        public bool IsApplicationInfo;

        [DataMember]
        public EntityInfo Data;

        [DataMember]
        public BandwidthData Bandwidth;

        [DataMember]
        public ActivityData Activity;

        [DataMember]
        public BlockedData Blocked;

        [DataMember]
        public SecurityData Security;
    }

    /// <summary>
    /// Paging window given as a start record plus a count; no bounds are enforced here, so negative
    /// or zero values pass through unchanged.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class PageInfo
    {
        [DataMember]
        public int StartRecord;

        [DataMember]
        public int RecordCount;
    }

    /// <summary>
    /// Used twice by DataFilter, once as the include set and once as the exclude set; each list of
    /// long ids narrows one dimension, and a null list is serialized as nil rather than as an empty
    /// list.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class BasicDataFilter
    {
        [DataMember]
        public IList<long> UserIds;

        [DataMember]
        public IList<long> WebCategoryIds;

        [DataMember]
        public IList<long> DomainIds;

        [DataMember]
        public IList<long> SiteIds;

        [DataMember]
        public IList<long> PolicyIds;

        /// <summary>
        /// Not nullable, so an unset filter still carries the enum's default value, unlike
        /// PolicyType below.
        /// </summary>
        [DataMember]
        public ActionType Action;

        /// <summary>
        /// Nullable, so null can be told apart from any real policy type when the filter is read.
        /// </summary>
        [DataMember]
        public PolicyType? PolicyType;

        [DataMember]
        public BandwidthConstraints BandwidthConstraints;

        [DataMember]
        public IList<long> FileTypeIds;

        [DataMember]
        public IList<long> VirusIds;

        [DataMember]
        public IList<long> AppCategoryIds;

        [DataMember]
        public IList<long> ApplicationIds;

        [DataMember]
        public IList<long> ComputerIds;
    }

    /// <summary>
    /// Pairs a date range with include and exclude id sets and a name filter;
    /// ShouldMatchNameFilterExactly defaults to false when not set.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class DataFilter
    {
        [DataMember]
        public DateRange DateRange;

        [DataMember]
        public BasicDataFilter Include;

        [DataMember]
        public BasicDataFilter Exclude;

        [DataMember]
        public string NameFilter;

        [DataMember]
        public bool ShouldMatchNameFilterExactly;

        [DataMember]
        public DataType DataType;
    }

    /// <summary>
    /// Alert query with a date range, name text, one alert type and an optional list of alert ids.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AlertsFilter
    {
        [DataMember]
        public DateRange DateRange;

        [DataMember]
        public string NameFilter;

        [DataMember]
        public AlertType AlertType;

        [DataMember]
        public IList<long> AlertIDs;
    }

    /// <summary>
    /// Carries both DataContract and Serializable; DataContractSerializer uses the DataContract
    /// attribute, while Serializable also allows binary-style serialization of the fields.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    [Serializable]
    public class SortInfo
    {
        [DataMember]
        public SortColumns SortColumn;

        [DataMember]
        public SortOrder SortDirection;
    }

    /// <summary>
    /// Holds whole days only: both setters drop the time of day, so a range always runs from
    /// midnight of the start day to midnight of the end day.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    [Serializable]
    public class DateRange
    {
        /// <summary>
        /// Backing fields start as DateTime.MinValue until a setter runs; the setters do not check
        /// that start comes before end.
        /// </summary>
        private DateTime start;
        private DateTime end;

        /// <summary>
        /// Because the DataMember is on the property, deserialization goes through the setter, so
        /// values read from XML are truncated to the day as well.
        /// </summary>
        [DataMember]
        public DateTime Start 
        {
            get 
            {
                return start;
            }
            set 
            {
                // Keeps only year, month and day, so 17:45 on a given day becomes 00:00 of that
                // day; the DateTimeKind of the input is lost and the result is Unspecified.
                start = new DateTime(value.Year, value.Month, value.Day);
            }
        }

        [DataMember]
        public DateTime End 
        {
            get
            {
                return end;
            }
            set
            {
                // Same truncation as Start, so an End set to 23:59 becomes 00:00 of that same day;
                // a caller wanting the whole last day must allow for this.
                end = new DateTime(value.Year, value.Month, value.Day);
            }
        }
    }

    /// <summary>
    /// Two byte counters as 64-bit longs, giving room beyond the 2 GB limit of an int.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class BandwidthData
    {
        [DataMember]
        public long BytesDownloaded;

        [DataMember]
        public long BytesUploaded;
    }

    /// <summary>
    /// All counters here are 32-bit ints, unlike the long byte counts in BandwidthData.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ActivityData
    {
        [DataMember]
        public int SurfTimeMinutes;

        [DataMember]
        public int HitsCount;

        [DataMember]
        public int BlockedCount;

        [DataMember]
        public int SitesCount;

        [DataMember]
        public int UsersCount;
    }

    /// <summary>
    /// Blocked-traffic summary broken down three ways: by policy, by action and by policy type.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class BlockedData
    {
        [DataMember]
        public int HitsCount;

        [DataMember]
        public BlockedPolicyData Policy;

        [DataMember]
        public BlockedActionData Action;

        [DataMember]
        public BlockedPolicyTypeData PolicyType;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class BlockedPolicyData
    {
        [DataMember]
        public ActionType Action;

        [DataMember]
        public PolicyType PolicyType;

        [DataMember]
        public int UsersCount;
    }

    /// <summary>
    /// The policy part reuses BlockedDetailPolicyData, the same class BlockedPolicyTypeData uses,
    /// while the entity part gives per-action request counts.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class BlockedActionData
    {
        [DataMember]
        public BlockedDetailPolicyData Policy;

        [DataMember]
        public BlockedActionEntityData Entity;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class BlockedDetailPolicyData
    {
        [DataMember]
        public int PoliciesCount;

        [DataMember]
        public int UsersCount;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class BlockedActionEntityData
    {
        [DataMember]
        public int BlockedRequestsCount;

        [DataMember]
        public int LimitedRequestsCount;

        [DataMember]
        public int WarnedRequestsCount;

        [DataMember]
        public int WarnedAndContinueRequestsCount;
    }

    /// <summary>
    /// Same shape as BlockedActionData, but its entity part counts by policy type instead of by
    /// action.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class BlockedPolicyTypeData
    {
        [DataMember]
        public BlockedDetailPolicyData Policy;

        [DataMember]
        public BlockedPolicyTypeEntityData Entity;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class BlockedPolicyTypeEntityData
    {
        [DataMember]
        public int FilteredCount;

        [DataMember]
        public int SecurityCount;

        [DataMember]
        public int DownloadCount;
    }

    /// <summary>
    /// Security summary split into a policy-level count block and an entity-level count block.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SecurityData
    {
        [DataMember]
        public SecurityDetailPolicyData Policy;

        [DataMember]
        public SecurityEntityData Entity;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SecurityDetailPolicyData
    {
        [DataMember]
        public int HitsCount;

        [DataMember]
        public int UsersCount;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SecurityEntityData
    {
        [DataMember]
        public int BlockedSecurityCount;

        [DataMember]
        public int InfectedCount;

        [DataMember]
        public int MaliciousCount;
    }

    /// <summary>
    /// One chart point: a DateTime key with a long value.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ChartData
    {
        [DataMember]
        public DateTime Key;

        [DataMember]
        public long Value;
    }

    /// <summary>
    /// One ranked entity entry with its hit and user counts.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class TopEntityData
    {
        [DataMember]
        public EntityInfo Entity;

        [DataMember]
        public int HitsCount;

        [DataMember]
        public int UsersCount;
    }

    /// <summary>
    /// Per-request row assembled for display, using EntityInfo for linked records and BandwidthData
    /// for byte counts, in contrast to the flat strings of RequestMessage.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class RequestData
    {
        [DataMember]
        public String URL;

        [DataMember]
        public BandwidthData Bandwidth;

        [DataMember]
        public DateTime StartTime;

        [DataMember]
        public DateTime EndTime;

        [DataMember]
        public EntityInfo User;

        [DataMember]
        public ActionType Action;

        [DataMember]
        public EntityInfo Policy;

        [DataMember]
        public PolicyType PolicyType;

        /// <summary>
        /// Typed as SecurityType although named BasicPolicyType; PolicyInfo has a member of the
        /// same name typed BasicPolicyType.
        /// </summary>
        [DataMember]
        public SecurityType BasicPolicyType;

        [DataMember]
        public int ReputationIndex;

        [DataMember]
        public string MimeType;

        [DataMember]
        public string CategoryList;

        [DataMember]
        public string FullUrl;

        [DataMember]
        public EntityInfo AppCategory;

        [DataMember]
        public EntityInfo Application;

        [DataMember]
        public String Metadata;

        [DataMember]
        public EntityInfo Protocol;

        [DataMember]
        public EntityInfo ClientIP;

        [DataMember]
        public EntityInfo Computer;

        [DataMember]
        public String WebsiteOrApplicationName;
    }

    /// <summary>
    /// Flat record of one request, with names held as strings instead of ids and optional policy
    /// and threat details; it is Serializable as well as a data contract.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    [Serializable]
    public class RequestMessage
    {
        [DataMember]
        public MessageType Type;

        [DataMember]
        public DateTime Timestamp;

        [DataMember]
        public string Site;

        [DataMember]
        public string URLPath;

        [DataMember]
        public string URLParameters;

        [DataMember]
        public string Username;

        [DataMember]
        public string Computer;

        [DataMember]
        public string ClientIP;

        [DataMember]
        public string DestinationIP;

        [DataMember]
        public string Protocol;

        [DataMember]
        public string Application;

        [DataMember]
        public string SubApplication;

        [DataMember]
        public string AppCategory;

        [DataMember]
        public List<string> WebCategories;

        [DataMember]
        public string Domain;

        /// <summary>
        /// A byte, so the reputation index is limited to 0 to 255, narrower than the int used in
        /// RequestData.
        /// </summary>
        [DataMember]
        public byte ReputationIndex;
        
        [DataMember]
        public bool IsReferral;

        [DataMember]
        public long BytesIn;

        [DataMember]
        public long BytesOut;

        [DataMember]
        public string MIMEType;

        [DataMember]
        public string URL;

        [DataMember]
        public bool StoreFullUrl;

        [DataMember]
        public string Metadata; 

        [DataMember]
        public string RealType;

        /// <summary>
        /// Nullable start and end times, so a message may carry neither; ToString prints "null" for
        /// a missing value.
        /// </summary>
        [DataMember]
        public DateTime? Start;

        [DataMember]
        public DateTime? End;

        [DataMember]
        public PolicyInfo Policy;

        [DataMember]
        public ThreatInfo Threat;

        [DataMember]
        public ActionType ActionType;

        [DataMember]
        public List<string> Engines;

        [DataMember]
        public bool IsMalicious;

        /// <summary>
        /// Builds a single line of "Name: value, " pairs in a fixed order, ending with a trailing
        /// comma and space.
        /// </summary>
        public override string ToString()
        {
            StringBuilder info = new StringBuilder();
            info.AppendFormat("Type: {0}, ", Type);
            info.AppendFormat("Timestamp: {0}, ", Timestamp);
            info.AppendFormat("Site: {0}, ", Site);
            info.AppendFormat("URLPath: {0}, ", URLPath);
            info.AppendFormat("URLParameters: {0}, ", URLParameters);
            info.AppendFormat("Username: {0}, ", Username);
            info.AppendFormat("Computer: {0}, ", Computer);
            info.AppendFormat("ClientIP: {0}, ", ClientIP);
            info.AppendFormat("DestinationIP: {0}, ", DestinationIP);
            info.AppendFormat("Protocol: {0}, ", Protocol);
            info.AppendFormat("Application: {0}, ", Application);
            info.AppendFormat("SubApplication: {0}, ", SubApplication);
            info.AppendFormat("AppCategory: {0}, ", AppCategory);
            info.AppendFormat("WebCategories: {0}, ", WebCategories);
            info.AppendFormat("Domain: {0}, ", Domain);
            info.AppendFormat("ReputationIndex: {0}, ", ReputationIndex);
            info.AppendFormat("IsReferral: {0}, ", IsReferral);
            info.AppendFormat("BytesIn: {0}, ", BytesIn);
            info.AppendFormat("BytesOut: {0}, ", BytesOut);
            info.AppendFormat("MIMEType: {0}, ", MIMEType);
            info.AppendFormat("URL: {0}, ", URL);
            info.AppendFormat("Metadata: {0}, ", Metadata);
            info.AppendFormat("RealType: {0}, ", RealType);
            // Nullable values print through their own ToString when present and as the literal
            // text "null" when empty.
            info.AppendFormat("Start: {0}, ", Start.HasValue && Start != null ? Start.ToString() : "null");
            info.AppendFormat("End: {0}, ", End.HasValue ? End.ToString() : "null");
            // Nested objects are null-checked before calling their own ToString overrides, so a
            // missing Policy or Threat prints "null" instead of throwing.
            info.AppendFormat("Policy: {0}, ", Policy != null ? Policy.ToString() : "null");
            info.AppendFormat("Threat: {0}, ", Threat != null ? Threat.ToString() : "null");
            info.AppendFormat("IsMalicious: {0}, ", IsMalicious);
            info.AppendFormat("ActionType: {0}, ", ActionType.ToString());
            // ActionType is an enum, so it prints as its member name.
            return info.ToString();
        }
    }

    /// <summary>
    /// Policy description attached to a request message, with both a policy type and a basic policy
    /// type.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    [Serializable]
    public class PolicyInfo
    {
        [DataMember]
        public string Name;

        [DataMember]
        public string Description;

        [DataMember]
        public PolicyType Type;

        [DataMember]
        public BasicPolicyType BasicPolicyType;

        /// <summary>
        /// Same "Name: value, " format as RequestMessage, so its output nests inside that message's
        /// line.
        /// </summary>
        public override string ToString()
        {
            StringBuilder info = new StringBuilder();
            info.AppendFormat("Name: {0}, ", Name);
            info.AppendFormat("Description: {0}, ", Description);
            info.AppendFormat("Type: {0}, ", Type);
            info.AppendFormat("BasicPolicyType: {0}, ", BasicPolicyType);
            return info.ToString();
        }
    }

    /// <summary>
    /// Threat details: a list of names plus a free-text description.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    [Serializable]
    public class ThreatInfo
    {
        [DataMember]
        public List<string> Names;

        /// <summary>
        /// The initializer runs for objects made with new, but DataContractSerializer does not run
        /// constructors or field initializers, so a deserialized object whose XML lacks Description
        /// has null here.
        /// </summary>
        [DataMember]
        public string Description = "";

        public override string ToString()
        {
            StringBuilder info = new StringBuilder();
            // Names are joined with ", ", the same separator used between fields, so for example
            // two names "A" and "B" print as "Names: A, B, ".
            info.AppendFormat("Names: {0}, ", Names != null ? string.Join(", ", Names) : "null");
            info.AppendFormat("Description: {0}, ", Description);
            return info.ToString();
        }
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AlertsEntityInfo
    {
        [DataMember]
        public AlertType Type;

        [DataMember]
        public long Count;
    }

    /// <summary>
    /// Explicit Order 0 to 6 fixes the element order to declaration order, as in AVScanning.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AlertLogData
    {
        [DataMember(Order = 0)]
        public long ID { get; set; }

        [DataMember(Order = 1)]
        public AlertType Type { get; set; }

        [DataMember(Order = 2)]
        public DateTime TriggeredDate { get; set; }

        [DataMember(Order = 3)]
        public string Message { get; set; }

        [DataMember(Order = 4)]
        public string Details { get; set; }

        [DataMember(Order = 5)]
        public bool IsApproved { get; set; }

        [DataMember(Order = 6)]
        public string EmailAddress { get; set; }
    }

    /// <summary>
    /// One detected search: when it happened, the term, the engine and the user.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SearchTermData
    {
        [DataMember]
        public DateTime TriggerDate;

        [DataMember]
        public string SearchTerm;

        [DataMember]
        public string Engine;

        [DataMember]
        public string Username;

        /// <summary>
        /// Formats all four fields in one line without null checks; string.Format prints a null
        /// string as empty text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("TriggerDate: {0}, SearchTerm: {1}, Engine: {2}, Username: {3}", TriggerDate, SearchTerm, Engine, Username);
        }
    }
    /// <summary>
    /// Engine definition with two pattern strings, one to recognize a URL and one to pull out the
    /// search term, each with its own case-sensitivity flag.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SearchTermsEngineSetting
    {
        [DataMember]
        public int Id;

        [DataMember]
        public string Name;

        [DataMember]
        public string DetectUrlRegex;

        /// <summary>
        /// EmitDefaultValue=false leaves this element out when it is false, and IsRequired=false
        /// lets a reader accept its absence, so false survives a round trip through the default
        /// value.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public bool DetectUrlCaseSensitive;

        [DataMember]
        public string ExtractSearchTermRegex;

        /// <summary>
        /// Same rule as DetectUrlCaseSensitive: written only when true, and read back as false when
        /// missing.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public bool ExtractSearchTermCaseSensitive;

        /// <summary>
        /// Leaves out both case-sensitivity flags and prints only the id, name and the two pattern
        /// strings.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Id: {0}, Name: {1}, DetectUrlRegex: {2}, ExtractSearchTermRegex: {3}", Id, Name, DetectUrlRegex, ExtractSearchTermRegex);
        }
    }

    /// <summary>
    /// Include or exclude sets for search queries; the engine and user ids here are ints, unlike
    /// the long ids in BasicDataFilter.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class BasicSearchDataFilter
    {
        [DataMember]
        public IList<string> SearchTerms;

        [DataMember]
        public IList<int> EngineIDs;

        [DataMember]
        public IList<int> UserIDs;
    }

    /// <summary>
    /// Mirrors DataFilter for search data, but has no DataType member and uses
    /// BasicSearchDataFilter for both sets.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SearchDataFilter
    {
        [DataMember]
        public DateRange DateRange;

        [DataMember]
        public BasicSearchDataFilter Include;

        [DataMember]
        public BasicSearchDataFilter Exclude;

        [DataMember]
        public string NameFilter;

        [DataMember]
        public bool ShouldMatchNameFilterExactly;
    }

    /// <summary>
    /// Aggregate counters for search activity: hits, distinct terms, engines and users.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SearchData
    {
        [DataMember]
        public int HitsCount;

        [DataMember]
        public int TermsCount;

        [DataMember]
        public int EnginesCount;

        [DataMember]
        public int UsersCount;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SearchEntityData
    {
        [DataMember]
        public EntityInfo Entity;

        [DataMember]
        public SearchData Data;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SearchSort
    {
        [DataMember]
        public SearchSortColumn Column;

        [DataMember]
        public SortOrder Direction;
    }

    /// <summary>
    /// One search request row with its term, timestamp, user and engine.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SearchRequestData
    {
        [DataMember]
        public string SearchTerm;

        [DataMember]
        public DateTime Timestamp;

        [DataMember]
        public EntityInfo User;

        [DataMember]
        public EntityInfo Engine;
    }

    /// <summary>
    /// HitsCount is a long while UserCount is an int, so the two counters differ in range.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class VirusData
    {
        [DataMember]
        public int ID;

        [DataMember]
        public string Name;

        [DataMember]
        public long HitsCount;

        [DataMember]
        public int UserCount;
    }

    /// <summary>
    /// Surf time per user and domain, with the categories packed into one string.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class UserSurfTimeActivity
    {
        [DataMember]
        public string UserName;

        [DataMember]
        public string Domain;

        [DataMember]
        public string CategoryNameList;

        [DataMember]
        public DateTime FirstHit;

        [DataMember]
        public int SurfTimeMinutes;
    }

    /// <summary>
    /// Three long counters; the meaning of the two combined member names is decided by whoever
    /// fills them.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WebInsigthsResult
    {
        [DataMember]
        public long Total;

        [DataMember]
        public long WebsitesOrMalicious;

        [DataMember]
        public long ApplicationsOrInfected;
    }

    #endregion
}
