/*
 * Shared constants: the data contract namespace, the id text each antivirus engine has in the
 * database, true and false text, a placeholder password, one fixed default-policy GUID for each
 * policy family, and the name of the 'any' category as it appears in the database and in XML.
 */
using System;
using System.Xml.Serialization;
using WebMon.Upgrade.Common;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    public class Constants
    {
        public const string ServiceNamespace = "http://www.landetro.com/WebMonitor/Services/";

        /// <summary>
        /// These must match the id column of tb_AntivirusEngines exactly, since the queries compare
        /// with '='.
        /// </summary>
        public const string KasperskyAntivirusId = "kaspersky";
        public const string BitdefenderAntivirusId = "bitdefender";
        public const string VipreAntivirusId = "norman";

        /// <summary>
        /// GetItemBoolValue compares stored text with this value, ignoring case.
        /// </summary>
        public const string TrueString = "True";
        public const string FalseString = "False";

        public const string DummyPassword = "<DummyPassword>";

        /// <summary>
        /// Policy loaders compare each policy id with these GUIDs to mark the default policy.
        /// </summary>
        public static readonly Guid WebFilteringDefaultPolicyID = new Guid("092A42A5-3C93-4cda-AF05-C0445F6466A1");
        public static readonly Guid StreamingMediaDefaultPolicyID = new Guid("825D2867-1816-4D73-9CBE-B88D1FB9A1BD");
        public static readonly Guid IMDefaultPolicyID = new Guid("A661C127-84AB-4b1d-9C6B-F2179BB0DA16");
        public static readonly Guid DownloadControlDefaultPolicyID = new Guid("0235DA35-DA17-4c48-A441-680FF7DFE5F6");
        public static readonly Guid SecurityDefaultPolicyID = new Guid("0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1");

        public static readonly string AnyCategoryNameInDb = "any";
        public static readonly string AnyCategoryNameInXML = "Unavailable";
    }
}
