/*
 * Declares the data contracts, one shared XML namespace constant and two exception types used to
 * read and write web-monitoring settings and report data. Rules sit at the top: GenericRule and
 * Rule carry a RuleInfo header and lists of destination, source, file-type, schedule, threshold
 * and action objects. Each of those lists is declared with a base type whose KnownType attributes
 * name the derived types the serializer may meet in it. Order values on DataMember fix element
 * order within each type, and base-class members are always written before derived ones.
 * Statistics records, general settings and application info are separate flat contracts.
 */
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    public static class Constants
    {
        /// <summary>
        /// Because this is a const, it is folded into Services.Namespace at compile time rather
        /// than read at run time.
        /// </summary>
        public const string ModuleName = "WebMonitor";

        public static class Services
        {
            /// <summary>
            /// Every DataContract and CollectionDataContract here except FileTypesList uses this
            /// value as its XML namespace. Changing either part changes the namespace of every
            /// element, so XML written under the old value would no longer match these types when
            /// deserialized.
            /// </summary>
            public const string Namespace = "http://www.landetro.com/" + Constants.ModuleName + "/Services/";
        }
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// One point in a time series: a timestamp and a count for each result type. These members have
    /// no Order, so the serializer writes them alphabetically, Key before Value.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class WebInsightsTrendData
    {
        [DataMember]
        public DateTime Key;

        /// <summary>
        /// The serializer writes the dictionary as a list of key/value entries, and each result
        /// type can appear at most once per point because dictionary keys are unique.
        /// </summary>
        [DataMember]
        public Dictionary<WebInsightsResultType, Int64> Value;
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Per-user counts keyed by result type, in the same shape as a trend point but tied to a user
    /// ID and name.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class TopUserResultData
    {
        [DataMember]
        public Int64 ID;
        [DataMember]
        public String Username;
        [DataMember]
        public Dictionary<WebInsightsResultType, Int64> Values;
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// One category entry inside an UnproductiveUserResultData.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class UnproductiveCategoryData
    {
        [DataMember]
        public Int64 ID;
        [DataMember]
        public String Name;
        [DataMember]
        public Int64 Value;
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// TotalValue and Categories are separate members, and nothing in this type computes the total
    /// from the category values, so the two are set independently.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class UnproductiveUserResultData
    {
        [DataMember]
        public Int64 ID;
        [DataMember]
        public String Username;
        [DataMember]
        public Int64 TotalValue;
        [DataMember]
        public List<UnproductiveCategoryData> Categories;
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// A flat record pairing an entity name and category with a user count and a hit count. Without
    /// Order, the members are written alphabetically.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class EntityDistributionData
    {
        [DataMember]
        public String EntityName;
        [DataMember]
        public Int64 UsersCount;
        [DataMember]
        public Int64 HitsCount;
        [DataMember]
        public String Category;
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Security.Permissions;
    using System.Runtime.Serialization;

    /// <summary>
    /// [Serializable], the protected SerializationInfo constructor and the GetObjectData override
    /// together keep FaultyEngine with the exception when it is serialized. Both sides must use the
    /// same key.
    /// </summary>
    [Serializable]
    public class ExtensionControllerException : Exception
    {
        /// <summary>
        /// Set only by the constructors and exposed read-only through FaultyEngine.
        /// </summary>
        private EngineType faultyEngine;

        public EngineType FaultyEngine
        {
            get
            {
                return faultyEngine;
            }
        }

        /// <summary>
        /// The message embeds the enum member name, for example an engine value named Av with
        /// message "timeout" gives "Faulty extension: Av, error message: timeout". Enum.GetName
        /// returns null for a value with no named member, and string.Format then renders that slot
        /// as empty.
        /// </summary>
        public ExtensionControllerException(EngineType faultyEngine, string message) :
            base(string.Format("Faulty extension: {0}, error message: {1}", Enum.GetName(typeof(EngineType), faultyEngine), message))
        {
            this.faultyEngine = faultyEngine;
        }

        /// <summary>
        /// Reads back the value that GetObjectData stored under "FaultyEngine". If either key
        /// string is renamed without the other, this lookup fails during deserialization.
        /// </summary>
        protected ExtensionControllerException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            this.faultyEngine = (EngineType)info.GetValue("FaultyEngine", typeof(EngineType));
        }

        /// <summary>
        /// Under code access security, the Demand requires every caller to hold
        /// serialization-formatter permission before the object data can be extracted.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checked before the base call so a null argument gives a clear ArgumentNullException
            // naming "info".
            if (info == null)
                throw new ArgumentNullException("info");

            // The base call writes the standard exception state first, such as the message and
            // stack trace. The extra FaultyEngine value is then added alongside it.
            base.GetObjectData(info, context);
            info.AddValue("FaultyEngine", faultyEngine, typeof(EngineType));
        }
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Wraps the category list with a Version number. Order 0 and 1 put Version before the list in
    /// the XML.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class FileTypeCategoryList
    {
        [DataMember(Order = 0)]
        public int Version
        {
            get;
            set;
        }
        [DataMember(Order = 1)]
        public IEnumerable<FileTypeCategory> CategoriesList
        {
            get;
            set;
        }
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Groups file types under a category ID and name. The Order values write ID, Name and then the
    /// FileTypes list.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class FileTypeCategory
    {
        [DataMember(Order = 0)]
        public int ID
        {
            get;
            set;
        }
        [DataMember(Order = 1)]
        public String Name
        {
            get;
            set;
        }
        [DataMember(Order = 2)]
        public IEnumerable<FileType> FileTypes
        {
            get;
            set;
        }
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes one file type by ID, name and description, a reported MIME string, declared and
    /// detected MIME collections and file extensions, written in the listed order 0 to 6.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class FileType
    {
        [DataMember(Order = 0)]
        public int ID
        {
            get;
            set;
        }
        [DataMember(Order = 1)]
        public string Name
        {
            get;
            set;
        }
        [DataMember(Order = 2)]
        public string Description
        {
            get;
            set;
        }
        [DataMember(Order = 3)]
        public string MimeTypeReported
        {
            get;
            set;
        }
        /// <summary>
        /// The property has the same name as its type, which C# allows. The member is written as an
        /// element named DeclaredMimeTypes whose items are "Mime" elements.
        /// </summary>
        [DataMember(Order = 4)]
        public DeclaredMimeTypes DeclaredMimeTypes
        {
            get;
            set;
        }
        [DataMember(Order = 5)]
        public DetectedMimeTypes DetectedMimeTypes
        {
            get;
            set;
        }
        [DataMember(Order = 6)]
        public Extensions Extensions
        {
            get;
            set;
        }
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// This contract sets no Namespace, so the serializer uses its default namespace derived from
    /// the CLR namespace. Its XML therefore does not share the services namespace used by the other
    /// types.
    /// </summary>
    [DataContract]
    public class FileTypesList
    {
        [DataMember]
        public IEnumerable<FileType> FileTypeList
        {
            get;
            set;
        }
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// Subclassing Collection&lt;string&gt; lets CollectionDataContract name each item element
    /// "Mime" instead of the serializer's default name for strings.
    /// </summary>
    [CollectionDataContract(Namespace = Constants.Services.Namespace, ItemName = "Mime")]
    public class DeclaredMimeTypes : Collection<string>
    {
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Pairs a MIME string with an IsFinal flag. Order writes IsFinal before Mime.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class DetectedMimeType
    {
        [DataMember(Order = 0)]
        public bool IsFinal
        {
            get;
            set;
        }
        [DataMember(Order = 1)]
        public string Mime
        {
            get;
            set;
        }
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// Each DetectedMimeType in the collection is written as a "DetectedMimeType" element.
    /// </summary>
    [CollectionDataContract(Namespace = Constants.Services.Namespace, ItemName = "DetectedMimeType")]
    public class DetectedMimeTypes : Collection<DetectedMimeType>
    {
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// Each extension string is written as an "Extension" element.
    /// </summary>
    [CollectionDataContract(Namespace = Constants.Services.Namespace, ItemName = "Extension")]
    public class Extensions : Collection<string>
    {
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// Rule.FileTypes is declared as List&lt;FileTypeFilter&gt;. The KnownType attributes let that
    /// list hold the two derived filters; a derived type not listed here makes the serializer throw
    /// when it meets one.
    /// </summary>
    [KnownType(typeof(SingleFileTypeFilter))]
    [KnownType(typeof(FileTypeCategoryFilter))]
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class FileTypeFilter
    {
        [DataMember]
        public InetDirection Direction
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Direction from the base is written first, then FileTypeId and IsCustom in alphabetical order
    /// because neither has an Order.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class SingleFileTypeFilter : FileTypeFilter
    {
        [DataMember]
        public int FileTypeId
        {
            get;
            set;
        }

        [DataMember]
        public bool IsCustom
        {
            get;
            set;
        }
    }

    [DataContract(Namespace = Constants.Services.Namespace)]
    public class FileTypeCategoryFilter : FileTypeFilter
    {
        [DataMember]
        public int FileTypeCategoryId
        {
            get;
            set;
        }
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// Carries no members of its own and serves as the declared item type of
    /// GenericRule.Destination. The eight KnownType entries are the concrete filters that list can
    /// carry.
    /// </summary>
    [KnownType(typeof(UrlDestinationFilter))]
    [KnownType(typeof(ApplicationCategoryFilter))]
    [KnownType(typeof(ApplicationFilter))]
    [KnownType(typeof(DecomposedUrlFilter))]
    [KnownType(typeof(ReputationIndexFilter))]
    [KnownType(typeof(MaliciousWebsitesFilter))]
    [KnownType(typeof(WebCategoryFilter))]
    [KnownType(typeof(MultipleWebCategoriesFilter))]
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class DestinationFilter
    {
    }

    /// <summary>
    /// The four string collections that follow each hold one part of a URL and give their items
    /// distinct element names: Domain, Path, Query and Scheme.
    /// </summary>
    [CollectionDataContract(Namespace = Constants.Services.Namespace, ItemName = "Domain")]
    public class DomainsList : Collection<string>
    {
    }

    [CollectionDataContract(Namespace = Constants.Services.Namespace, ItemName = "Path")]
    public class PathsList : Collection<string>
    {
    }

    [CollectionDataContract(Namespace = Constants.Services.Namespace, ItemName = "Query")]
    public class QueriesList : Collection<string>
    {
    }

    [CollectionDataContract(Namespace = Constants.Services.Namespace, ItemName = "Scheme")]
    public class SchemesList : Collection<string>
    {
    }

    [DataContract(Namespace = Constants.Services.Namespace)]
    public class UrlDestinationFilter : DestinationFilter
    {
        [DataMember(Order = 0)]
        public string Name
        {
            get;
            set;
        }
        [DataMember(Order = 1)]
        public bool IsExcluded
        {
            get;
            set;
        }
    }
    /// <summary>
    /// Matches destinations by URL parts rather than by a single Name string. Its four lists are
    /// written in the order Domains, Paths, Queries, Schemes.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class DecomposedUrlFilter : DestinationFilter
    {
        [DataMember(Order = 0)]
        public DomainsList Domains
        {
            get;
            set;
        }
        [DataMember(Order = 1)]
        public PathsList Paths
        {
            get;
            set;
        }
        [DataMember(Order = 2)]
        public QueriesList Queries
        {
            get;
            set;
        }
        [DataMember(Order = 3)]
        public SchemesList Schemes
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Wraps an Application value and an exclusion flag. Order writes ApplicationData first.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class ApplicationFilter : DestinationFilter
    {
        [DataMember(Order = 0)]
        public Application ApplicationData
        {
            get;
            set;
        }
        [DataMember(Order = 1)]
        public bool IsExcluded
        {
            get;
            set;
        }
    }

    [DataContract(Namespace = Constants.Services.Namespace)]
    public class ApplicationCategoryFilter : DestinationFilter
    {
        [DataMember]
        public string Name
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Holds a single category, while MultipleWebCategoriesFilter below holds a list of them.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class WebCategoryFilter : DestinationFilter
    {
        [DataMember]
        public Category Category
        {
            get;
            set;
        }
    }

    [DataContract(Namespace = Constants.Services.Namespace)]
    public class MultipleWebCategoriesFilter : DestinationFilter
    {
        [DataMember]
        public List<Category> Categories
        {
            get;
            set;
        }
    }
    /// <summary>
    /// Start and End are unsigned, so negative bounds cannot be represented. Nothing here checks
    /// that Start is not greater than End.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class ReputationIndexFilter : DestinationFilter
    {
        [DataMember(Order = 0)]
        public UInt32 Start
        {
            get;
            set;
        }
        [DataMember(Order = 1)]
        public UInt32 End
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Holds only an enable flag; its presence in a Destination list and the flag value are all it
    /// carries.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class MaliciousWebsitesFilter : DestinationFilter
    {
        [DataMember]
        public bool IsEnabled
        {
            get;
            set;
        }
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Combines one time range with a list of weekdays. A List does not remove duplicates, so the
    /// same day can appear twice.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class SchedulerFilter
    {
        [DataMember(Order = 0)]
        public TimeInterval TimeRange;
        [DataMember(Order = 1)]
        public List<DayOfWeek> Days;
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// An empty base used as the item type of Rule.Source. Only the four listed derived types can
    /// be read back from that list.
    /// </summary>
    [KnownType(typeof(UserFilter))]
    [KnownType(typeof(GroupFilter))]
    [KnownType(typeof(IPAddressFilter))]
    [KnownType(typeof(SchedulerExpiryFilter))]
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class SourceFilter
    {
    }

    /// <summary>
    /// Holds only an expiry timestamp, as a field rather than a property.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class SchedulerExpiryFilter : SourceFilter
    {
        [DataMember(Order = 0)]
        public DateTime ExpireDateTime;
    }

    /// <summary>
    /// Holds the members shared by UserFilter and GroupFilter. Those two add nothing, so the
    /// derived type alone tells a user from a group in the XML.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class WindowsIdentityFilter : SourceFilter
    {
        [DataMember(Order = 0)]
        public string Sid
        {
            get;
            set;
        }
        [DataMember(Order = 1)]
        public string Name
        {
            get;
            set;
        }
        [DataMember(Order = 2)]
        public bool IsExcluded
        {
            get;
            set;
        }
    }

    [DataContract(Namespace = Constants.Services.Namespace)]
    public class UserFilter : WindowsIdentityFilter
    {
    }

    [DataContract(Namespace = Constants.Services.Namespace)]
    public class GroupFilter : WindowsIdentityFilter
    {
    }

    /// <summary>
    /// AddressOrRange is a plain string, and nothing here parses or validates it.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class IPAddressFilter : SourceFilter
    {
        [DataMember(Order = 0)]
        public string AddressOrRange
        {
            get;
            set;
        }
        [DataMember(Order = 1)]
        public bool IsExcluded
        {
            get;
            set;
        }
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// The header shared by every rule: Id, Name, Priority, Description, IsEnabled, Behavior and
    /// LastModified, written in Order 0 to 6.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class RuleInfo
    {
        [DataMember(Order = 0)]
        public Guid Id
        {
            get;
            set;
        }
        [DataMember(Order = 1)]
        public String Name
        {
            get;
            set;
        }
        [DataMember(Order = 2)]
        public Int32 Priority
        {
            get;
            set;
        }
        [DataMember(Order = 3)]
        public String Description
        {
            get;
            set;
        }
        [DataMember(Order = 4)]
        public Boolean IsEnabled
        {
            get;
            set;
        }
        /// <summary>
        /// A public field rather than a property like its neighbours. EmitDefaultValue = true is
        /// already the serializer's default, so the value is written even when it equals the enum's
        /// default.
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = true)]
        public RuleBehavior Behavior;

        [DataMember(Order = 6)]
        public DateTime LastModified
        {
            get;
            set;
        }
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Base-class members are always serialized first, so despite Order = 0 IsExpired is written
    /// after all seven RuleInfo members.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class ExtendedRuleInfo : RuleInfo
    {
        [DataMember(Order = 0)]
        public Boolean IsExpired
        {
            get;
            set;
        }
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Runtime.Serialization;
    using System.Collections.Generic;

    /// <summary>
    /// Abstract, so a deserialized rule is always one of the concrete KnownType entries named here.
    /// The serializer picks the concrete type from the type annotation in the XML.
    /// </summary>
    [KnownType(typeof(Rule))]
    [KnownType(typeof(RoutingRule))]
    [KnownType(typeof(RemoteRule))]
    [DataContract(Namespace = Constants.Services.Namespace)]
    public abstract class GenericRule
    {
        [DataMember(Order = 0)]
        public RuleInfo RuleInfo
        {
            get;
            set;
        }
        /// <summary>
        /// Each item is resolved through DestinationFilter's own KnownType list, not through the
        /// attributes on this class.
        /// </summary>
        [DataMember(Order = 1)]
        public List<DestinationFilter> Destination
        {
            get;
            set;
        }
        [DataMember(Order = 2)]
        public FinalAction Action
        {
            get;
            set;
        }
        [DataMember(Order = 3)]
        public List<SchedulerFilter> Schedules
        {
            get;
            set;
        }

        [DataMember(Order = 4)]
        public bool AccessApprovalEnabled
        {
            get;
            set;
        }
    }
    /// <summary>
    /// Rule's own members come after the five from GenericRule. The full element sequence is
    /// RuleInfo, Destination, Action, Schedules, AccessApprovalEnabled, then Source through
    /// Actions.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class Rule : GenericRule
    {
        [DataMember(Order = 0)]
        public List<SourceFilter> Source
        {
            get;
            set;
        }
        /// <summary>
        /// Items are resolved through the KnownType attributes on FileTypeFilter.
        /// </summary>
        [DataMember(Order = 1)]
        public List<FileTypeFilter> FileTypes
        {
            get;
            set;
        }
        [DataMember(Order = 2)]
        public AVScanning AVFilters
        {
            get;
            set;
        }
        [DataMember(Order = 3)]
        public Threshold Threshold
        {
            get;
            set;
        }
        /// <summary>
        /// A version number kept on the rule itself, separate from RuleInfo.LastModified.
        /// </summary>
        [DataMember(Order = 4)]
        public Int64 Version
        {
            get;
            set;
        }
        /// <summary>
        /// Items are resolved through the KnownType attributes on ExecutableAction.
        /// </summary>
        [DataMember(Order = 5)]
        public List<ExecutableAction> Actions
        {
            get;
            set;
        }
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// A CLR exception with only the implicit parameterless constructor, so it carries the default
    /// message. RulesOutOfDateFault below is the data-contract counterpart with no members.
    /// </summary>
    [Serializable]
    public class RulesOutOfDateException : Exception
    {
    }
    [Serializable]
    public class InvalidRuleException : Exception
    {
        /// <summary>
        /// The only constructor, so every instance carries a caller-supplied message.
        /// </summary>
        public InvalidRuleException(string message) : base(message) { }
    }
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class RulesOutOfDateFault
    {
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Two timestamps written Start then End. Nothing here checks that End is after Start.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class TimeInterval
    {
        [DataMember(Order = 0)]
        public DateTime Start;
        [DataMember(Order = 1)]
        public DateTime End;
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Empty base for Rule.Actions. Only the four derived types listed in these KnownType
    /// attributes can be read back from that list.
    /// </summary>
    [KnownType(typeof(AlertAction))]
    [KnownType(typeof(LogAction))]
    [KnownType(typeof(QueryUpdateAction))]
    [KnownType(typeof(LicenseExceptionAction))]
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class ExecutableAction
    {
    }

    [DataContract(Namespace = Constants.Services.Namespace)]
    public class AlertAction : ExecutableAction
    {
        /// <summary>
        /// Hit count that the alert pairs with TimeInterval.
        /// </summary>
        [DataMember(Order = 0)]
        public int HitsThreshold;
        [DataMember(Order = 1)]
        public HitsTimeInterval TimeInterval;

        /// <summary>
        /// Shares Order 1 with TimeInterval. Within one Order value the serializer sorts members
        /// alphabetically, so BreacherMessage is written before TimeInterval.
        /// </summary>
        [DataMember(Order = 1)]
        public string BreacherMessage;

        [DataMember(Order = 2)]
        public string AdministratorMessage;

        /// <summary>
        /// A list of plain strings; nothing here checks their format or removes duplicates.
        /// </summary>
        [DataMember(Order = 3)]
        public List<string> AdministratorsEmails;

        [DataMember(Order = 4)]
        public bool SendNotificationCenterAlert;
    }

    [DataContract(Namespace = Constants.Services.Namespace)]
    public class LogAction : ExecutableAction
    {
        [DataMember]
        public bool LogFullUrl;
    }

    [DataContract(Namespace = Constants.Services.Namespace)]
    public class QueryUpdateAction : ExecutableAction
    {
        [DataMember(Order = 0)]
        public string ParameterName;
        [DataMember(Order = 1)]
        public string ParameterValue;

    }

    [DataContract(Namespace = Constants.Services.Namespace)]
    public class LicenseExceptionAction : ExecutableAction
    {
    }

    [DataContract(Namespace = Constants.Services.Namespace)]
    public class BlockAnonymousLogonAction : ExecutableAction
    {
    }

    [DataContract(Namespace = Constants.Services.Namespace)]
    public class UrlApprovalRequestAction : ExecutableAction
    {
    }

}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Mixes a public field, ExpiresAt, with an auto-property. Both are serialized because both
    /// carry DataMember.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class NotificationsCenterData
    {
        [DataMember(Order = 0)]
        public DateTime ExpiresAt;

        [DataMember(Order = 1)]
        public List<AccessApprovalAlertData> AccessApprovalAlerts
        {
            get;
            set;
        }
    }

    /// <summary>
    /// One entry per access approval alert: the user, the domain and an alert ID, written in that
    /// order.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class AccessApprovalAlertData
    {
        [DataMember(Order = 0)]
        public string Username;

        [DataMember(Order = 1)]
        public string Domain;

        [DataMember(Order = 2)]
        public Int64 AlertID;
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The base holds the Interval shared by both threshold kinds. It is written before the derived
    /// Direction, Units and ThresholdValue members.
    /// </summary>
    [KnownType(typeof(BandwidthThreshold))]
    [KnownType(typeof(SurfTimeThreshold))]
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class Threshold
    {
        [DataMember]
        public TimeIntervalType Interval
        {
            get;
            set;
        }
    }

    [DataContract(Namespace = Constants.Services.Namespace)]
    public class BandwidthThreshold : Threshold
    {
        [DataMember(Order = 0)]
        public InetDirection Direction
        {
            get;
            set;
        }
        [DataMember(Order = 1)]
        public BandwithDataUnits Units
        {
            get;
            set;
        }
        /// <summary>
        /// A Double value, so fractional thresholds can be stored, read in whatever Units says.
        /// </summary>
        [DataMember(Order = 2)]
        public Double ThresholdValue
        {
            get;
            set;
        }
    }

    [DataContract(Namespace = Constants.Services.Namespace)]
    public class SurfTimeThreshold : Threshold
    {
        [DataMember(Order = 0)]
        public SurfTimeUnits Units
        {
            get;
            set;
        }
        /// <summary>
        /// Read in the SurfTimeUnits given by Units, just as the bandwidth value is read in its own
        /// units.
        /// </summary>
        [DataMember(Order = 1)]
        public Double ThresholdValue
        {
            get;
            set;
        }
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Order values run from 1 to 9 with no 0. Only relative order matters to the serializer, so
    /// the flags are written in the listed sequence with Version last.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class InfoModalFlags
    {
        [DataMember(Order = 1)]
        public bool ShowCreatePolicyTutorial
        {
            get;
            set;
        }
        [DataMember(Order = 2)]
        public bool ShowEditPolicyTutorial
        {
            get;
            set;
        }
        [DataMember(Order = 3)]
        public bool ShowManagePoliciesTutorial
        {
            get;
            set;
        }
        [DataMember(Order = 4)]
        public bool ShowWarningForDefaultPolicy
        {
            get;
            set;
        }
        [DataMember(Order = 5)]
        public bool ShowWarningForWhitelist
        {
            get;
            set;
        }
        [DataMember(Order = 6)]
        public bool ShowWarningForBlacklist
        {
            get;
            set;
        }

        [DataMember(Order = 7)]
        public bool ShowWarningForProxyAuthOff
        {
            get;
            set;
        }

        [DataMember(Order = 8)]
        public bool HideDisabledPolicies
        {
            get;
            set;
        }

        [DataMember(Order = 9)]
        public Int32 Version
        {
            get;
            set;
        }
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// With no Order values, the members are written alphabetically: ApplicationPath, BuildNumber,
    /// InstallID, LicenseKey, ProductVersion, VersionType.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class ApplicationInfo
    {
        [DataMember]
        public String BuildNumber
        {
            get;
            set;
        }
        [DataMember]
        public String ApplicationPath
        {
            get;
            set;
        }
        [DataMember]
        public WebMonVersionType VersionType
        {
            get;
            set;
        }
        [DataMember]
        public String LicenseKey
        {
            get;
            set;
        }
        [DataMember]
        public String ProductVersion
        {
            get;
            set;
        }
        [DataMember]
        public String InstallID
        {
            get;
            set;
        }

        /// <summary>
        /// Formats all six properties into one line. String.Format renders null properties as empty
        /// text and VersionType by its enum name.
        /// </summary>
        public override string ToString()
        {
            return String.Format
                (
                    "BuildNumber: {0}, " +
                    "ApplicationPath: {1}, " +
                    "VersionType: {2}, " +
                    "LicenseKey: {3}, " +
                    "ProductVersion: {4}, " +
                    "InstallID: {5}",

                    this.BuildNumber,
                    this.ApplicationPath,
                    this.VersionType,
                    this.LicenseKey,
                    this.ProductVersion,
                    this.InstallID
                );
        }
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// An enable flag and two string fields. Nothing here checks that the strings are set or that
    /// they agree.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class AnonymizationData
    {
        [DataMember]
        public Boolean Enable;
        [DataMember]
        public String FirstPassword;
        [DataMember]
        public String SecondPassword;
    }

    /// <summary>
    /// Plain Int32 settings with no range checks here, so zero or negative values pass through
    /// serialization unchanged.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class GeneralSettingsData
    {
        [DataMember]
        public Int32 DataRetentionDays;
        [DataMember]
        public Int32 CacheValidityHours;
        [DataMember]
        public Int32 TemporaryWhitelistHours;
        [DataMember]
        public Int32 StatisticsRecordsPerPage;
        [DataMember]
        public string Language;
    }
}
namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Users is declared as IEnumerable, so what a reader gets back depends on the serializer's
    /// handling of that interface type rather than on any concrete collection chosen here.
    /// </summary>
    [DataContract(Namespace = Constants.Services.Namespace)]
    public class AccessControlData
    {
        [DataMember]
        public IEnumerable<UserEntity> Users;
    }
}
