/*
 * Converts a settings container in the 2016 format into the 2016 SR1 format by copying and
 * translating each settings section from the old data object into the new one. Convert checks both
 * container types, takes their Data objects, and runs a fixed series of per-section methods, most
 * of which hand the work to DataConversionHelper. Some sections catch and log their own failures
 * so later sections still run. Failures in the other sections reach Convert, which logs them and
 * rethrows, so the remaining sections are skipped.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

namespace WebMon.Upgrade.ConvertV2016ToV2016SR1
{
    using SettingsContainerV2016 = WebMon.Upgrade.SettingsContainerV2016.SettingsContainer;
    using SettingsV2016 = WebMon.Upgrade.SettingsContainerV2016.SettingsData;

    using SettingsContainerV2016SR1 = WebMon.Upgrade.SettingsContainerV2016SR1.SettingsContainer;
    using SettingsV2016SR1 = WebMon.Upgrade.SettingsContainerV2016SR1.SettingsData;
    using System.Text.RegularExpressions;
    using WebMon.Upgrade.Common;

    /// <summary>
    /// Turns one 2016 settings container into a 2016 SR1 container; the base class receives the
    /// target version.
    /// </summary>
    public class Converter : SettingsConverterBase
    {
        public static readonly int Version2016 = 1;

        /// <summary>
        /// Path handed in by the caller and kept for the lifetime of the converter.
        /// </summary>
        private string destinationPath;

        /// <summary>
        /// Passes SettingsVersion.V2016SR1 to the base constructor as the version this converter
        /// produces.
        /// </summary>
        public Converter(string destinationPath)
            : base(SettingsVersion.V2016SR1)
        {
            this.destinationPath = destinationPath;
        }

        /// <summary>
        /// Both containers must be the exact expected subclasses, otherwise an ApplicationException
        /// is raised before any data is touched. The new container's Data object must already
        /// exist, because every section writes straight into it.
        /// </summary>
        public override void Convert(SettingsContainerBase oldContainer, SettingsContainerBase newContainer)
        {
            try
            {
                if (!(oldContainer is SettingsContainerV2016))
                {
                    throw new ApplicationException("Should provide appropriate object as input to combine");
                }

                if (!(newContainer is SettingsContainerV2016SR1))
                {
                    throw new ApplicationException("Should provide appropriate object as output to combine");
                }

                // The casts cannot yield null here, since both type checks above have passed.
                SettingsV2016 v2016SettingsData = (oldContainer as SettingsContainerV2016).Data;
                SettingsV2016SR1 v2016SR1SettingsData = (newContainer as SettingsContainerV2016SR1).Data;

                Logger.Write(" *** Start CONVERTING settings *** ");

                // Report, custom file type, security engine, agent listener, agents info, PAC and
                // info modal sections catch their own errors. An error in the general, policy,
                // proxy or search sections ends the whole conversion at that point.
                ConvertReportSettings(
                    v2016SettingsData,
                    v2016SR1SettingsData);

                ConvertGeneralSettings(
                    v2016SettingsData,
                    v2016SR1SettingsData);

                ConvertAllPolicies(
                    v2016SettingsData,
                    v2016SR1SettingsData);

                ConvertProxySettings(
                    v2016SettingsData,
                    v2016SR1SettingsData);

                ConvertCustomFileTypes(
                    v2016SettingsData,
                    v2016SR1SettingsData);

                ConvertSearchSettings(
                    v2016SettingsData,
                    v2016SR1SettingsData);

                ConvertSecurityEnginesSettings(
                   v2016SettingsData,
                   v2016SR1SettingsData);

                ConvertAgentListenerSettings(
                  v2016SettingsData,
                  v2016SR1SettingsData);

                ConvertAgentsInfoData(
                  v2016SettingsData,
                  v2016SR1SettingsData);

                ConvertProxyPacData(
                  v2016SettingsData,
                  v2016SR1SettingsData);

                ConvertInfoModalFlags(
                  v2016SettingsData,
                  v2016SR1SettingsData);

                Logger.Write(" **** End CONVERTING settings *** ");
            }
            catch (System.Exception e)
            {
                Logger.Write("Settings conversion failed: {0}", e.Message);
                // A bare throw keeps the original stack trace after the message has been logged.
                throw;
            }
        }

        /// <summary>
        /// A null source list yields an explicit null in the destination rather than leaving the
        /// existing destination value.
        /// </summary>
        private void ConvertCustomFileTypes(SettingsV2016 source, SettingsV2016SR1 destination)
        {
            Logger.Write("BEGIN Converting CustomFileTypes 2016 SR1");
            destination.CustomFileTypes = source.CustomFileTypes != null ? DataConversionHelper.ToFileTypesList(source.CustomFileTypes) : null;
            Logger.Write("END Converting CustomFileTypes 2016 SR1");
        }

        //Convert Report Settings
        public void ConvertReportSettings(
            SettingsV2016 source,
            SettingsV2016SR1 destination)
        {
            try
            {
                if (source.ReportsSettings != null)
                {
                    Logger.Write("Converting ReportSettings");
                    // Each report is converted on its own, and ToList runs the conversion now, so
                    // a failing report throws inside this try block.
                    destination.ReportsSettings = source.ReportsSettings.Select(report =>
                    {
                        return DataConversionHelper.ConvertReportData(report);
                    }).ToList();

                    // add custom report entries 
                    destination.CustomReportEntries = DataConversionHelper.ConvertReportEntries(source.CustomReportEntries);
                    Logger.Write("ReportsSettings were converted successfully");
                }
                
            }
            catch (Exception e)
            {
                Logger.Write("Failed to convert ReportSettings: {0}", e);
            }
        }

        //Convert General Settings
        public void ConvertGeneralSettings(
            SettingsV2016 source,
            SettingsV2016SR1 destination)
        {
            destination.AuthorizationSettings = DataConversionHelper.ConvertAuthorizationSettings(source.AuthorizationSettings);
            destination.AutoUpdateSettings = DataConversionHelper.ConvertAutoupdateSettings(source.AutoUpdateSettings);
            destination.DatabaseSettings = DataConversionHelper.ConvertDatabaseSettings(source.DatabaseSettings);
            destination.NotificationsSettingsData = DataConversionHelper.ConvertNotificationsSettings(source.NotificationsSettingsData);
            destination.Miscellaneous = DataConversionHelper.ConvertMiscellaneousSettings(source.Miscellaneous);
            destination.ActivityLogging = DataConversionHelper.ConvertActivityLoggingSettings(source.ActivityLogging);
            destination.Licensing = DataConversionHelper.ConvertLicensing(source.Licensing);
        }

        // Convert All Policies
        public void ConvertAllPolicies(
            SettingsV2016 source,
            SettingsV2016SR1 destination)
        {

            Logger.Write("BEGIN Converting ConvertAllPolicies 2016 SR1");

            if (source.Policies != null)
            {
                destination.Policies = source.Policies.Select(policy => DataConversionHelper.ConvertRule(policy)).ToList();

                // RecomputePriorities after conversion
                Guid licenseExceptionGuid = new Guid("7445A679-C3DD-45FE-8BDF-A5C694AFA139");

                // Where builds a new list holding only the rules whose RuleInfo.Id differs from
                // the fixed Guid. Every rule is included when none matches.
                var internalBalancingDiscardPolicies =
                    destination.Policies.Where(rule => !rule.RuleInfo.Id.Equals(licenseExceptionGuid)).ToList();

                WebMon.Upgrade.SettingsContainerV2016SR1.Utils.RecomputePriorities(internalBalancingDiscardPolicies);

                // Sorts all rules by RuleInfo.Priority, the excluded one included. The result is a
                // deferred OrderBy sequence, not a list, so the sort runs each time Policies is
                // enumerated. OrderBy is stable, so rules with equal priority keep their converted
                // order.
                destination.Policies = destination.Policies.OrderBy(r => r.RuleInfo.Priority);
            }
            else
            {
                destination.Policies = null;
            }

            //Convert Remote policies
            destination.RemotePolicies = source.RemotePolicies != null ? source.RemotePolicies.Select(policy => DataConversionHelper.ConvertRemoteRule(policy)).ToList() : null;

            Logger.Write("END Converting ConvertAllPolicies 2016 SR1");
        }

        /// <summary>
        /// wrongValue is compiled as a regular expression pattern, so regex metacharacters in it
        /// are interpreted rather than matched literally. The count of 1 replaces only the leftmost
        /// match; for example input "a.b.c" with pattern "\." and replacement "-" gives "a-b.c".
        /// </summary>
        private static string ReplaceFirstInstace(string input, string wrongValue, string replacement)
        {
            Regex updatedRegex = new Regex(wrongValue);

            string replacedValue = updatedRegex.Replace(input, replacement, 1);

            return replacedValue;
        }

        // Convert Proxy Settings
        public void ConvertProxySettings(
            SettingsV2016 source,
            SettingsV2016SR1 destination)
        {
            // Each proxy section goes through its own helper without null checks here, and
            // exceptions propagate to Convert.
            destination.ProxySettingsData = DataConversionHelper.ConvertProxySettingsData(source.ProxySettingsData);
            destination.ProxyCacheSettingsData = DataConversionHelper.ConvertProxyCacheSettings(source.ProxyCacheSettingsData);
            destination.ProxyHttpsSettingsData = DataConversionHelper.ConvertProxyHttpsSettings(source.ProxyHttpsSettingsData);
            destination.ProxyHiddenSettingsData = DataConversionHelper.ConvertProxyHiddenSettings(source.ProxyHiddenSettingsData);
            // The transparent proxy settings are built from source.ProxySettingsData, the same
            // source object used for ProxySettingsData above.
            destination.TransparentProxySettingsData = DataConversionHelper.ConvertTransparentProxySettingsData(source.ProxySettingsData);
        }

        public void ConvertSearchSettings(
            SettingsV2016 source,
            SettingsV2016SR1 destination)
        {
            // Null handling and errors are left to the helper and, failing that, to Convert.
            destination.SearchTermsSettingsData = DataConversionHelper.ConvertSearchTermsSettings(source.SearchTermsSettingsData);
        }

        /// <summary>
        /// Unlike most guarded sections, there is no null check on the source. The helper receives
        /// whatever is there, and any failure is logged and swallowed so conversion continues.
        /// </summary>
        public void ConvertSecurityEnginesSettings(
            SettingsV2016 source,
            SettingsV2016SR1 destination)
        {
            try
            {
                Logger.Write("Converting SecurityEnginesSettings");
                destination.SecurityEnginesSettings = DataConversionHelper.ConvertSecurityEnginesSettings(source.SecurityEnginesSettings);
                Logger.Write("SecurityEnginesSettings were converted successfully");
            }
            catch (Exception e)
            {
                Logger.Write("Failed to convert SecurityEnginesSettings: {0}", e);
            }
        }

        /// <summary>
        /// A null source leaves the destination's AgentListenerSettings unchanged, and failures are
        /// logged without stopping conversion.
        /// </summary>
        public void ConvertAgentListenerSettings(
            SettingsV2016 source,
            SettingsV2016SR1 destination)
        {
            try
            {
                if (source.AgentListenerSettings != null)
                {
                    Logger.Write("Converting AgentListenerSettings");
                    destination.AgentListenerSettings = DataConversionHelper.ConvertAgentListenerSettings(source.AgentListenerSettings);
                    Logger.Write("AgentListenerSettings were converted successfully");
                }
            }
            catch (Exception e)
            {
                Logger.Write("Failed to convert AgentListenerSettings: {0}", e);
            }
        }

        /// <summary>
        /// Same pattern as the agent listener section: skipped on null, errors logged and
        /// swallowed.
        /// </summary>
        public void ConvertAgentsInfoData(
          SettingsV2016 source,
          SettingsV2016SR1 destination)
        {
            try
            {
                if (source.AgentsInfoData != null)
                {
                    Logger.Write("Converting AgentsInfoData");
                    destination.AgentsInfoData = DataConversionHelper.ConvertAgentsInfoData(source.AgentsInfoData);
                    Logger.Write("AgentsInfoData were converted successfully");
                }
            }
            catch (Exception e)
            {
                Logger.Write("Failed to convert AgentsInfoData: {0}", e);
            }
        }

        /// <summary>
        /// The PAC content is copied as is, with no translation. A null source leaves the
        /// destination value untouched.
        /// </summary>
        public void ConvertProxyPacData(
          SettingsV2016 source,
          SettingsV2016SR1 destination)
        {
            try
            {
                if (source.ProxyPacContent != null)
                {
                    Logger.Write("Converting ProxyPacData");
                    destination.ProxyPacContent = source.ProxyPacContent;
                    Logger.Write("ProxyPacData were converted successfully");
                }
            }
            catch (Exception e)
            {
                Logger.Write("Failed to convert ProxyPacData: {0}", e);
            }
        }

        /// <summary>
        /// Last step of Convert. The source value goes to the helper without a null check, and any
        /// exception is logged but not rethrown.
        /// </summary>
        public void ConvertInfoModalFlags(
          SettingsV2016 source,
          SettingsV2016SR1 destination)
        {
            try
            {
                Logger.Write("Converting InfoModalFlags");
                destination.InfoModalFlags = DataConversionHelper.ConvertInfoModalFlags(source.InfoModalFlags);
                Logger.Write("InfoModalFlags were converted successfully");

            }
            catch (Exception e)
            {
                Logger.Write("Failed to convert InfoModalFlags: {0}", e);
            }
        }
    }
}
