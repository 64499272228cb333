/*
 * Converts settings held in the older 2015 container format into the 2015 SR2 format. Convert
 * checks the runtime type of both containers, unwraps their Data objects, and then runs a fixed
 * sequence of section methods. Each section method reads one group of source properties and
 * assigns the matching destination properties, mostly through DataConversionHelper. The reports,
 * security engines, agent listener, agents info and PAC steps catch and log their own exceptions,
 * so the later steps still run. Exceptions from any other step abort the remaining steps and are
 * logged once in Convert, then rethrown.
 */
using System;
using System.Linq;
using WebMon.Upgrade.Common;
using OldV2015Data = WebMon.Upgrade.SettingsContainerV2015;
using NewV2015SR2Data = WebMon.Upgrade.SettingsContainerV2015SR2;

namespace WebMon.Upgrade.ConvertV2015ToV2015SR2
{
    public class Converter : SettingsConverterBase
    {
        private string destinationPath;

        /// <summary>
        /// Passes V2015SR2 to the base class as the version this converter produces.
        /// </summary>
        public Converter(string destinationPath)
            : base(SettingsVersion.V2015SR2)
        {
            this.destinationPath = destinationPath;
        }

        /// <summary>
        /// Both containers must be of the exact expected types; a null argument also fails the is
        /// check and raises ApplicationException.
        /// </summary>
        public override void Convert(SettingsContainerBase oldContainer, SettingsContainerBase newContainer)
        {
            try
            {
                if (!(oldContainer is OldV2015Data.SettingsContainer))
                    throw new ApplicationException("Should provide appropriate object as input to combine");

                if (!(newContainer is NewV2015SR2Data.SettingsContainer))
                    throw new ApplicationException("Should provide appropriate object as output to combine");

                // These casts cannot yield null here, because the type checks above have already
                // passed.
                var source = (oldContainer as OldV2015Data.SettingsContainer).Data;
                var destination = (newContainer as NewV2015SR2Data.SettingsContainer).Data;

                Logger.Write(" *** Start CONVERTING settings *** ");

                // Each step writes only its own destination properties, so one step's result does
                // not feed another.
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

                Logger.Write(" **** End CONVERTING settings *** ");
            }
            catch (Exception ex)
            {
                // Only the message is logged here, and the bare throw rethrows the exception with
                // its original stack trace for the caller.
                Logger.Write("Settings conversion failed: {0}", ex.Message);
                throw;
            }
        }

        public static readonly int Version2015 = 1;

        /// <summary>
        /// Create new structure to be saved into destination settings file
        /// </summary>
        private void ConvertCustomFileTypes(OldV2015Data.SettingsData source, NewV2015SR2Data.SettingsData destination)
        {
            Logger.Write("BEGIN Converting CustomFileTypes 2015 SR2");

            // A null source list stays null in the destination rather than becoming an empty list.
            destination.CustomFileTypes = source.CustomFileTypes == null ? null : DataConversionHelper.ToFileTypesList(source.CustomFileTypes);

            Logger.Write("END Converting CustomFileTypes 2015 SR2");
        }

        public void ConvertReportSettings(OldV2015Data.SettingsData source, NewV2015SR2Data.SettingsData destination)
        {
            try
            {
                // When ReportsSettings is null, nothing is assigned, and this includes
                // CustomReportEntries, which is converted only inside this branch.
                if (source.ReportsSettings != null)
                {
                    Logger.Write("Converting ReportSettings");

                    // Produces a new list with one converted entry per source report. The seven
                    // standard reports added below bring, for example, 5 old reports to 12.
                    destination.ReportsSettings = source.ReportsSettings
                        .Select((report) => DataConversionHelper.ConvertReportData(report))
                        .ToList();

                    // Add new standard reports
                    destination.ReportsSettings.Add(ReportsBuilder.CreateDashboardActivityWebsitesReport());
                    destination.ReportsSettings.Add(ReportsBuilder.CreateDashboardActivityApplicationsReport());
                    destination.ReportsSettings.Add(ReportsBuilder.CreateDashboardBandwidthWebsitesReport());
                    destination.ReportsSettings.Add(ReportsBuilder.CreateDashboardBandwidthApplicationsReport());
                    destination.ReportsSettings.Add(ReportsBuilder.CreateDashboardSecurityWebsitesReport());
                    destination.ReportsSettings.Add(ReportsBuilder.CreateDashboardSecurityApplicationsReport());
                    destination.ReportsSettings.Add(ReportsBuilder.CreateTopApplicationsByBandwidthReport());

                    // CustomReportEntries is passed to the helper as is, even when it is null.
                    destination.CustomReportEntries = DataConversionHelper
                        .ConvertReportEntries(source.CustomReportEntries);

                    Logger.Write("ReportsSettings were converted successfully");
                }
            }
            catch (Exception ex)
            {
                // The whole exception is logged and then swallowed. If it was thrown after the
                // assignment above, ReportsSettings stays partially filled.
                Logger.Write("Failed to convert ReportSettings: {0}", ex);
            }
        }

        public void ConvertGeneralSettings(OldV2015Data.SettingsData source, NewV2015SR2Data.SettingsData destination)
        {
            // No null checks are made here, so each helper receives the source value unchanged. An
            // exception from any helper propagates to Convert and stops every later step.
            destination.AuthorizationSettings = DataConversionHelper.ConvertAuthorizationSettings(source.AuthorizationSettings);
            destination.AutoUpdateSettings = DataConversionHelper.ConvertAutoupdateSettings(source.AutoUpdateSettings);
            destination.DatabaseSettings = DataConversionHelper.ConvertDatabaseSettings(source.DatabaseSettings);
            destination.NotificationsSettingsData = DataConversionHelper.ConvertNotificationsSettings(source.NotificationsSettingsData);
            destination.Miscellaneous = DataConversionHelper.ConvertMiscellaneousSettings(source.Miscellaneous);
            destination.ActivityLogging = DataConversionHelper.ConvertActivityLoggingSettings(source.ActivityLogging);
            destination.Licensing = DataConversionHelper.ConvertLicensing(source.Licensing);
        }

        public void ConvertAllPolicies(OldV2015Data.SettingsData source, NewV2015SR2Data.SettingsData destination)
        {
            // Policies and RemotePolicies are handled independently: null stays null, and an empty
            // list gives an empty list.
            destination.Policies = source.Policies == null
                ? null
                : source.Policies
                    .Select((policy) => DataConversionHelper.ConvertRule(policy))
                    .ToList();

            destination.RemotePolicies = source.RemotePolicies == null
                ? null
                : source.RemotePolicies
                    .Select((policy) => DataConversionHelper.ConvertRemoteRule(policy))
                    .ToList();
        }

        public void ConvertProxySettings(OldV2015Data.SettingsData source, NewV2015SR2Data.SettingsData destination)
        {
            // This step has no local catch, so a failing helper call ends the whole conversion.
            destination.ProxySettingsData = DataConversionHelper.ConvertProxySettingsData(source.ProxySettingsData);
            destination.ProxyCacheSettingsData = DataConversionHelper.ConvertProxyCacheSettings(source.ProxyCacheSettingsData);
            destination.ProxyHttpsSettingsData = DataConversionHelper.ConvertProxyHttpsSettings(source.ProxyHttpsSettingsData);
            destination.ProxyHiddenSettingsData = DataConversionHelper.ConvertProxyHiddenSettings(source.ProxyHiddenSettingsData);
        }

        public void ConvertSearchSettings(OldV2015Data.SettingsData source, NewV2015SR2Data.SettingsData destination)
        {
            // Search terms are converted the same way, with no null check and no local catch.
            destination.SearchTermsSettingsData = DataConversionHelper.ConvertSearchTermsSettings(source.SearchTermsSettingsData);
        }

        public void ConvertSecurityEnginesSettings(OldV2015Data.SettingsData source, NewV2015SR2Data.SettingsData destination)
        {
            try
            {
                Logger.Write("Converting SecurityEnginesSettings");
                // Unlike the agent steps below, this step does not check for null, so
                // ConvertSecurityEnginesSettings also receives a null source. A failure here is
                // only logged.
                destination.SecurityEnginesSettings =
                    DataConversionHelper.ConvertSecurityEnginesSettings(source.SecurityEnginesSettings);
                Logger.Write("SecurityEnginesSettings were converted successfully");
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert SecurityEnginesSettings: {0}", ex);
            }
        }

        public void ConvertAgentListenerSettings(OldV2015Data.SettingsData source, NewV2015SR2Data.SettingsData destination)
        {
            try
            {
                // With a null source, AgentListenerSettings keeps whatever value the new container
                // already held.
                if (source.AgentListenerSettings != null)
                {
                    Logger.Write("Converting AgentListenerSettings");
                    destination.AgentListenerSettings =
                        DataConversionHelper.ConvertAgentListenerSettings(source.AgentListenerSettings);
                    Logger.Write("AgentListenerSettings were converted successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert AgentListenerSettings: {0}", ex);
            }
        }

        public void ConvertAgentsInfoData(OldV2015Data.SettingsData source, NewV2015SR2Data.SettingsData destination)
        {
            try
            {
                // The same null-skip and log-and-continue pattern as the agent listener step.
                if (source.AgentsInfoData != null)
                {
                    Logger.Write("Converting AgentsInfoData");
                    destination.AgentsInfoData =
                        DataConversionHelper.ConvertAgentsInfoData(source.AgentsInfoData);
                    Logger.Write("AgentsInfoData were converted successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert AgentsInfoData: {0}", ex);
            }
        }

        public void ConvertProxyPacData(OldV2015Data.SettingsData source, NewV2015SR2Data.SettingsData destination)
        {
            try
            {
                if (source.ProxyPacContent != null)
                {
                    Logger.Write("Converting ProxyPacData");
                    // The PAC content is assigned directly, with no helper conversion in between.
                    destination.ProxyPacContent = source.ProxyPacContent;
                    Logger.Write("ProxyPacData were converted successfully");
                }
            }
            catch (Exception ex)
            {
                // Logs the full exception and continues, which leaves the destination PAC content
                // as it was before this step.
                Logger.Write("Failed to convert ProxyPacData: {0}", ex);
            }
        }
    }
}
