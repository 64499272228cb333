/*
 * Enumerations of the data-importer service contract that Reference.cs uses; their member names
 * go over the wire as they are.
 */
namespace WebMonDataImporterTool.DataImporterService
{
    /// <summary>
    /// The Name in the attribute fixes the contract name, so the C# type can be renamed without
    /// changing the wire, but its members cannot be renamed.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="DataImporterType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum DataImporterType : int
    {
        /// <summary>
        /// A value not marked with EnumMember cannot be serialized, so any new member needs this
        /// attribute, and the service must know the same name.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        From7 = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        From2013 = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        From2015SR2 = 2,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        From10 = 3,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        From11 = 4,
    }

    /// <summary>
    /// Only the two marked values have a wire name, and any other number fails to serialize.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="DatabaseType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum DatabaseType : int
    {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Firebird = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MsSql = 1,
    }

    /// <summary>
    /// The spelling Authentification is part of the contract name and of every member name, so
    /// changing it would break the match with the service.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="AuthentificationType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum AuthentificationType : int
    {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WindowsAuthentification = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SQLServerAuthentification = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FirebirdAuthentification = 2,
    }

    /// <summary>
    /// The service sends these values by name. A name the client does not know fails
    /// deserialization instead of mapping to a number.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="DataImporterStatusType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum DataImporterStatusType : int
    {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotStarted = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InProgress = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Finished = 2,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Canceled = 3,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ErrorOccured = 4,
        /// <summary>
        /// UpdateSurfTime comes after ErrorOccured with value 5. The number matters only inside the
        /// client, because the wire carries the name.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdateSurfTime = 5,
    }
}
