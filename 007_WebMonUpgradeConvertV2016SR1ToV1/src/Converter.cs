/*
 * Converts a whole settings container of the older format into the newer one by running eleven
 * section conversions in a fixed order over the two containers' Data objects. Most sections
 * delegate to DataConversionHelper. The constructor loads CategoriesConverter's shared state from
 * the destination path before any conversion runs. Some sections catch and log their own
 * exceptions, so a failure leaves only that section unset. The rest let exceptions reach Convert,
 * which logs the message and rethrows, so the later sections stay unconverted.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using WebMon.Upgrade.Common;
using WebMon.Upgrade.SettingsContainerV11;
using SourceSettingsData = WebMon.Upgrade.SettingsContainerV2016SR1.SettingsData;

namespace WebMon.Upgrade.ConvertV2016SR1ToV11
{
    public class Converter : SettingsConverterBase
    {
        /// <summary>
        /// The category state is static, so constructing a second Converter replaces the mapping
        /// for the first one as well.
        /// </summary>
        public Converter(string destinationPath) :
            base(SettingsVersion.V11)
        {
            CategoriesConverter.Initialize(destinationPath);
        }

        /// <summary>
        /// Both containers must be of the expected types or derived from them; a mismatch throws
        /// ApplicationException, which the catch below also logs before rethrowing.
        /// </summary>
        public override void Convert(SettingsContainerBase oldContainer, SettingsContainerBase newContainer)
        {
            try
            {
                #region Validation
                if (!(oldContainer is WebMon.Upgrade.SettingsContainerV2016SR1.SettingsContainer))
                {
                    throw new ApplicationException("Should provide appropriate object as input to combine");
                }

                if (!(newContainer is WebMon.Upgrade.SettingsContainerV11.SettingsContainer))
                {
                    throw new ApplicationException("Should provide appropriate object as output to combine");
                }
                #endregion

                var source = (oldContainer as WebMon.Upgrade.SettingsContainerV2016SR1.SettingsContainer).Data;
                var destination = (newContainer as WebMon.Upgrade.SettingsContainerV11.SettingsContainer).Data;

                Logger.Write(" *** Start CONVERTING settings *** ");

                // Each step writes separate destination properties. Steps without their own
                // try/catch (general, policies, proxy, custom file types, search) abort the
                // remaining steps when they throw.
                ConvertReportSettings(source, destination);
                ConvertGeneralSettings(source, destination);
                ConvertAllPolicies(source, destination);
                ConvertProxySettings(source, destination);
                ConvertCustomFileTypes(source, destination);
                ConvertSearchSettings(source, destination);
                ConvertSecurityEnginesSettings(source, destination);
                ConvertAgentListenerSettings(source, destination);
                ConvertAgentsInfoData(source, destination);
                ConvertProxyPacData(source, destination);
                ConvertInfoModalFlags(source, destination);

                Logger.Write(" **** End CONVERTING settings *** ");
            }
            catch (Exception ex)
            {
                Logger.Write("Settings conversion failed: {0}", ex.Message);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }

        private void ConvertCustomFileTypes(SourceSettingsData source, SettingsData destination)
        {
            Logger.Write("BEGIN Converting CustomFileTypes V11");
            // A null source list gives a null destination, not an empty one.
            destination.CustomFileTypes = source.CustomFileTypes != null ? DataConversionHelper.ToFileTypesList(source.CustomFileTypes) : null;
            Logger.Write("END Converting CustomFileTypes V11");
        }

        public void ConvertReportSettings(SourceSettingsData source, SettingsData destination)
        {
            try
            {
                // When ReportsSettings is null, neither it nor CustomReportEntries is touched, so
                // the destination keeps whatever it already held.
                if (source.ReportsSettings != null)
                {
                    Logger.Write("Converting ReportSettings");                    
                    destination.ReportsSettings = source.ReportsSettings.Select(report => DataConversionHelper.ConvertReportData(report)). ToList();
                    destination.CustomReportEntries = DataConversionHelper.ConvertReportEntries(source.CustomReportEntries);
                    
                    Logger.Write("ReportsSettings were converted successfully");
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed and conversion continues, possibly with
                // ReportsSettings assigned but CustomReportEntries not.
                Logger.Write("Failed to convert ReportSettings: {0}", ex);
            }
        }

        /// <summary>
        /// There are no null checks here; each helper receives the source value as is, and any
        /// exception propagates to Convert.
        /// </summary>
        public void ConvertGeneralSettings(SourceSettingsData source, SettingsData destination)
        {
            destination.AuthorizationSettings = DataConversionHelper.ConvertAuthorizationSettings(source.AuthorizationSettings);
            destination.AutoUpdateSettings = DataConversionHelper.ConvertAutoupdateSettings(source.AutoUpdateSettings);
            destination.DatabaseSettings = DataConversionHelper.ConvertDatabaseSettings(source.DatabaseSettings);
            destination.NotificationsSettingsData = DataConversionHelper.ConvertNotificationsSettings(source.NotificationsSettingsData);
            destination.Miscellaneous = DataConversionHelper.ConvertMiscellaneousSettings(source.Miscellaneous);
            destination.ActivityLogging = DataConversionHelper.ConvertActivityLoggingSettings(source.ActivityLogging);
            destination.Licensing = DataConversionHelper.ConvertLicensing(source.Licensing);
        }

        public void ConvertAllPolicies(SourceSettingsData source, SettingsData destination)
        {
            Logger.Write("BEGIN Converting ConvertAllPolicies V11");
            if (source.Policies != null)
            {
                // Every converted policy is cast to GenericRule below, so a result of any other
                // type throws InvalidCastException.
                destination.Policies = source.Policies.Select(policy => DataConversionHelper.ConvertRule(policy)).ToList();

                // The rule with this Id is left out of RecomputePriorities and keeps the priority
                // it got from ConvertRule, but it still takes part in the sort below.
                Guid licenseExceptionGuid = new Guid("7445A679-C3DD-45FE-8BDF-A5C694AFA139");
                WebMon.Upgrade.SettingsContainerV11.Utils.RecomputePriorities(destination.Policies.Where(rule => !((WebMon.Upgrade.SettingsContainerV11.GenericRule)rule).RuleInfo.Id.Equals(licenseExceptionGuid)).ToList());
                // OrderBy is deferred, so Policies holds a query over the converted list that
                // sorts by the priorities as they stand when it is enumerated.
                destination.Policies = destination.Policies.OrderBy(r => ((WebMon.Upgrade.SettingsContainerV11.GenericRule)r).RuleInfo.Priority);
            }
            else
            {
                destination.Policies = null;
            }

            // Remote policies are converted without any priority pass.
            destination.RemotePolicies = source.RemotePolicies != null ?
                source.RemotePolicies.Select(policy => DataConversionHelper.ConvertRemoteRule(policy)).ToList()
                : null;

            Logger.Write("END Converting ConvertAllPolicies V11");
        }

        /// <summary>
        /// wrongValue is a regex pattern, not literal text, and only the first match is replaced;
        /// ReplaceFirstInstace("a.b.c", ".", "-") gives "-.b.c" because the dot matches any
        /// character.
        /// </summary>
        private static string ReplaceFirstInstace(string input, string wrongValue, string replacement)
        {
            Regex regEx = new Regex(wrongValue);
            return regEx.Replace(input, replacement, 1);
        }

        /// <summary>
        /// Each proxy section goes through its own helper, and none is guarded here, so a throw
        /// ends Convert.
        /// </summary>
        public void ConvertProxySettings(SourceSettingsData source, SettingsData destination)
        {
            destination.ProxySettingsData = DataConversionHelper.ConvertProxySettingsData(source.ProxySettingsData);
            destination.ProxyCacheSettingsData = DataConversionHelper.ConvertProxyCacheSettings(source.ProxyCacheSettingsData);
            destination.ProxyHttpsSettingsData = DataConversionHelper.ConvertProxyHttpsSettings(source.ProxyHttpsSettingsData);
            destination.ProxyHiddenSettingsData = DataConversionHelper.ConvertProxyHiddenSettings(source.ProxyHiddenSettingsData);
            destination.TransparentProxySettingsData = DataConversionHelper.ConvertTransparentProxySettingsData(source.TransparentProxySettingsData);
        }

        public void ConvertSearchSettings(SourceSettingsData source, SettingsData destination)
        {
            destination.SearchTermsSettingsData = DataConversionHelper.ConvertSearchTermsSettings(source.SearchTermsSettingsData);
        }

        /// <summary>
        /// The helper is called even when the source section is null; an exception is logged and
        /// swallowed, leaving the destination's value in place.
        /// </summary>
        public void ConvertSecurityEnginesSettings(SourceSettingsData source, SettingsData destination)
        {
            try
            {
                Logger.Write("Converting SecurityEnginesSettings");
                destination.SecurityEnginesSettings = DataConversionHelper.ConvertSecurityEnginesSettings(source.SecurityEnginesSettings);
                Logger.Write("SecurityEnginesSettings were converted successfully");
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert SecurityEnginesSettings: {0}", ex);
            }
        }

        /// <summary>
        /// Only a non-null source is converted; otherwise the destination value is left untouched.
        /// </summary>
        public void ConvertAgentListenerSettings(SourceSettingsData source, SettingsData destination)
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
            catch (Exception ex)
            {
                Logger.Write("Failed to convert AgentListenerSettings: {0}", ex);
            }
        }

        public void ConvertAgentsInfoData(SourceSettingsData source, SettingsData destination)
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
            catch (Exception ex)
            {
                Logger.Write("Failed to convert AgentsInfoData: {0}", ex);
            }
        }

        public void ConvertProxyPacData(SourceSettingsData source, SettingsData destination)
        {
            try
            {
                if (source.ProxyPacContent != null)
                {
                    Logger.Write("Converting ProxyPacData");
                    // The PAC content is assigned as the same string, with no conversion.
                    destination.ProxyPacContent = source.ProxyPacContent;
                    Logger.Write("ProxyPacData were converted successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert ProxyPacData: {0}", ex);
            }
        }

        /// <summary>
        /// As with security engines, the helper is called even when InfoModalFlags is null, so null
        /// handling rests with DataConversionHelper.
        /// </summary>
        public void ConvertInfoModalFlags(SourceSettingsData source, SettingsData destination)
        {
            try
            {
                Logger.Write("Converting InfoModalFlags");
                destination.InfoModalFlags = DataConversionHelper.ConvertInfoModalFlags(source.InfoModalFlags);
                Logger.Write("InfoModalFlags were converted successfully");
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert InfoModalFlags: {0}", ex);
            }
        }
    }
}
