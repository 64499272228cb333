/*
 * Copies every settings section from a V2015SR2 settings container into a V2015SR3 container,
 * converting each piece along the way. Convert checks that both containers are the expected
 * concrete types, then runs a fixed sequence of per-section steps that read the old data and
 * assign to the new data. Some steps catch and log their own exceptions, so a failure there leaves
 * only that section unconverted. The other steps let exceptions reach Convert, which logs and
 * rethrows, so the steps after the failing one do not run.
 */
using System;
using System.Linq;
using WebMon.Upgrade.Common;
using WebMon.Upgrade.SettingsContainerV2015SR2;

namespace WebMon.Upgrade.ConvertV2015SR2ToV2015SR3
{
    /// <summary>
    /// Passes SettingsVersion.V2015SR3 to the base class as the version this converter produces.
    /// </summary>
    public class Converter : SettingsConverterBase
    {
        /// <summary>
        /// Set once by the constructor; none of the conversion methods below read it.
        /// </summary>
        private string destinationPath;

        public static readonly int Version2015 = 1;

        public Converter(string destinationPath)
            : base(SettingsVersion.V2015SR3)
        {
            this.destinationPath = destinationPath;
        }

        /// <summary>
        /// Both arguments must be the concrete container types; any other type makes this throw
        /// ApplicationException before anything is written.
        /// </summary>
        public override void Convert(SettingsContainerBase oldContainer, SettingsContainerBase newContainer)
        {
            try
            {
                if(!(oldContainer is SettingsContainer))
                {
                    throw new ApplicationException("Should provide appropriate object as input to combine");
                }
                if (!(newContainer is SettingsContainerV2015SR3.SettingsContainer))
                {
                    throw new ApplicationException("Should provide appropriate object as output to combine");
                }

                // The type checks above guarantee these casts do not yield null.
                var oldData = (oldContainer as SettingsContainer).Data;
                var newData = (newContainer as SettingsContainerV2015SR3.SettingsContainer).Data;

                Logger.Write(" *** Start CONVERTING settings *** ");

                // Reports, security engines, agent listener, agents info, PAC data and info modal
                // flags log and swallow their own failures. General, policies, proxy, custom file
                // types and search do not, so an exception in ConvertGeneralSettings, for example,
                // skips all of the steps after it.
                ConvertReportSettings(oldData, newData);
                ConvertGeneralSettings(oldData, newData);
                ConvertAllPolicies(oldData, newData);
                ConvertProxySettings(oldData, newData);
                ConvertCustomFileTypes(oldData, newData);
                ConvertSearchSettings(oldData, newData);
                ConvertSecurityEnginesSettings(oldData, newData);
                ConvertAgentListenerSettings(oldData, newData);
                ConvertAgentsInfoData(oldData, newData);
                ConvertProxyPacData(oldData, newData);
                ConvertInfoModalFlags(oldData, newData);

                Logger.Write(" **** End CONVERTING settings *** ");
                
            }
            catch (Exception e)
            {
                // Only the message is logged here, because the bare throw rethrows with the
                // original stack trace intact for the caller.
                Logger.Write("Settings conversion failed: {0}", e.Message);
                throw;
            }
        }

        /// <summary>
        /// A null source list becomes null in the destination, not an empty list.
        /// </summary>
        private void ConvertCustomFileTypes(SettingsData source, SettingsContainerV2015SR3.SettingsData destination)
        {
            Logger.Write("BEGIN Converting CustomFileTypes 2015 SR3");
            destination.CustomFileTypes = source.CustomFileTypes != null ? source.CustomFileTypes.ToFileTypesList() : null;
            Logger.Write("END Converting CustomFileTypes 2015 SR3");
        }

        /// <summary>
        /// When the source has no report settings, neither ReportsSettings nor CustomReportEntries
        /// is assigned, so the destination keeps whatever values it already had.
        /// </summary>
        public void ConvertReportSettings(SettingsData source, SettingsContainerV2015SR3.SettingsData destination)
        {
            try
            {
                if (source.ReportsSettings != null)
                {
                    Logger.Write("Converting ReportSettings");

                    // Each old report is converted one to one, keeping its order.
                    destination.ReportsSettings = source.ReportsSettings.Select(report =>
                    {
                        return DataConversionHelper.ConvertReportData(report);

                    }).ToList();

                    // Two built-in reports are appended after the converted ones, so 3 old reports
                    // produce 5 in the destination. They are added on every run with no check for
                    // existing copies.
                    destination.ReportsSettings.Add(ReportsBuilder.CreateWebServicesAccessWebsitesReport());
                    destination.ReportsSettings.Add(ReportsBuilder.CreateWebServicesAccessApplicationsReport());
                    destination.CustomReportEntries = DataConversionHelper.ConvertReportEntries(source.CustomReportEntries);

                    Logger.Write("ReportsSettings were converted successfully");
                }
            }
            catch (Exception e)
            {
                // The whole exception is logged, not just its message. Because the error is
                // swallowed, conversion continues with the general settings.
                Logger.Write("Failed to convert ReportSettings: {0}", e);
            }
        }

        /// <summary>
        /// Each helper receives the source value as is, including null. Any exception here
        /// propagates to Convert and stops the remaining steps.
        /// </summary>
        public void ConvertGeneralSettings(SettingsData source, SettingsContainerV2015SR3.SettingsData destination)
        {
            destination.AuthorizationSettings = DataConversionHelper.ConvertAuthorizationSettings(source.AuthorizationSettings);
            destination.AutoUpdateSettings = DataConversionHelper.ConvertAutoupdateSettings(source.AutoUpdateSettings);
            destination.DatabaseSettings = DataConversionHelper.ConvertDatabaseSettings(source.DatabaseSettings);
            destination.NotificationsSettingsData = DataConversionHelper.ConvertNotificationsSettings(source.NotificationsSettingsData);
            destination.Miscellaneous = DataConversionHelper.ConvertMiscellaneousSettings(source.Miscellaneous);
            destination.ActivityLogging = DataConversionHelper.ConvertActivityLoggingSettings(source.ActivityLogging);
            destination.Licensing = DataConversionHelper.ConvertLicensing(source.Licensing);
        }

        public void ConvertAllPolicies(SettingsData source, SettingsContainerV2015SR3.SettingsData destination)
        {         
            // A null source collection stays null. Otherwise each local policy is converted in
            // order into a new list.
            destination.Policies = source.Policies != null ? source.Policies.Select(policy =>
            {
                return DataConversionHelper.ConvertRule(policy);
            }).ToList() : null;

            // Remote policies are converted separately with their own helper, using the same null
            // rule as local policies.
            destination.RemotePolicies = source.RemotePolicies != null ? source.RemotePolicies.Select(policy =>
            {
                return DataConversionHelper.ConvertRemoteRule(policy);
            }).ToList() : null;           
        }

        /// <summary>
        /// The four proxy sections are converted independently, but an exception in one leaves the
        /// later ones in this method unassigned.
        /// </summary>
        public void ConvertProxySettings(SettingsData source, SettingsContainerV2015SR3.SettingsData destination)
        {
            destination.ProxySettingsData = DataConversionHelper.ConvertProxySettingsData(source.ProxySettingsData);
            destination.ProxyCacheSettingsData = DataConversionHelper.ConvertProxyCacheSettings(source.ProxyCacheSettingsData);
            destination.ProxyHttpsSettingsData = DataConversionHelper.ConvertProxyHttpsSettings(source.ProxyHttpsSettingsData);
            destination.ProxyHiddenSettingsData = DataConversionHelper.ConvertProxyHiddenSettings(source.ProxyHiddenSettingsData);
        }
        
        public void ConvertSearchSettings(SettingsData source, SettingsContainerV2015SR3.SettingsData destination)
        {
            destination.SearchTermsSettingsData = DataConversionHelper.ConvertSearchTermsSettings(source.SearchTermsSettingsData);
        }

        /// <summary>
        /// No null check is made here, unlike the agent steps below. A null source section is
        /// passed straight to the helper, and any exception it throws is logged and swallowed.
        /// </summary>
        public void ConvertSecurityEnginesSettings(SettingsData source, SettingsContainerV2015SR3.SettingsData destination)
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

        public void ConvertAgentListenerSettings(SettingsData source, SettingsContainerV2015SR3.SettingsData destination)
        {
            try
            {
                // A null source section leaves the destination's existing value untouched.
                if(source.AgentListenerSettings != null)
                {
                    Logger.Write("Converting AgentListenerSettings");
                    destination.AgentListenerSettings = DataConversionHelper.ConvertAgentListenerSettings(source.AgentListenerSettings);
                    Logger.Write("AgentListenerSettings were converted successfully");
                }
            }
            catch(Exception e)
            {
                Logger.Write("Failed to convert AgentListenerSettings: {0}", e);
            }            
        }

        public void ConvertAgentsInfoData(SettingsData source, SettingsContainerV2015SR3.SettingsData destination)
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

        public void ConvertProxyPacData(SettingsData source, SettingsContainerV2015SR3.SettingsData destination)
        {
            try
            {
                // The PAC content is copied across directly with no conversion helper. A null
                // source keeps the destination's current value.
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
        /// The source flags are passed to the helper even when null. A failure is logged, and
        /// because this is the last step, nothing else is affected.
        /// </summary>
        public void ConvertInfoModalFlags(SettingsData source, SettingsContainerV2015SR3.SettingsData destination)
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
