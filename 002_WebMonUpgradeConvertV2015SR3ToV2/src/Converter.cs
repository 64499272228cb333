/*
 * Moves settings from the V2015SR3 container format into the V2016 one. Convert checks that both
 * containers are of the expected versions and takes their Data objects. It then runs eleven
 * per-area steps in a fixed order; each step reads the old data and assigns properties on the new
 * data, and most of the mapping is handed to DataConversionHelper. Six of the steps catch and log
 * their own exceptions, so a failure there leaves that area unconverted and the run goes on. The
 * other five let exceptions reach Convert, which logs the message and rethrows, leaving the areas
 * already assigned on the new data.
 */
using System;
using System.Linq;
using WebMon.Upgrade.Common;

namespace WebMon.Upgrade.ConvertV2015SR3ToV2016
{
    using SettingsContainerV2015SR3 = WebMon.Upgrade.SettingsContainerV2015SR3.SettingsContainer;
    using SettingsV2015SR3 = WebMon.Upgrade.SettingsContainerV2015SR3.SettingsData;

    using SettingsContainerV2016 = WebMon.Upgrade.SettingsContainerV2016.SettingsContainer;
    using SettingsV2016 = WebMon.Upgrade.SettingsContainerV2016.SettingsData;

    public class Converter : SettingsConverterBase
    {
        private string destinationPath;

        public Converter(string destinationPath)
            : base(SettingsVersion.V2016)
        {
            this.destinationPath = destinationPath;
        }

        public override void Convert(SettingsContainerBase oldContainer, SettingsContainerBase newContainer)
        {
            try
            {
                // An is-check is also false for null, so a null container throws here just like a
                // wrongly typed one. The outer catch then logs that ApplicationException and
                // rethrows it.
                if (!(oldContainer is SettingsContainerV2015SR3))
                {
                    throw new ApplicationException("Should provide appropriate object as input to combine");
                }

                if (!(newContainer is SettingsContainerV2016))
                {
                    throw new ApplicationException("Should provide appropriate object as output to combine");
                }

                // After the two checks above, these as-casts cannot yield null.
                SettingsV2015SR3 oldData = (oldContainer as SettingsContainerV2015SR3).Data;
                SettingsV2016 newData = (newContainer as SettingsContainerV2016).Data;

                Logger.Write(" *** Start CONVERTING settings *** ");

                // Each step assigns its own destination properties. Five steps have no try of
                // their own: custom file types, general, policies, proxy and search. If one of
                // them throws, every later step is skipped. For example, a failure in
                // ConvertGeneralSettings leaves the reports converted, but policies and everything
                // after them are never touched.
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
                Logger.Write("Settings conversion failed: {0}", e.Message);
                // A bare throw rethrows the same exception object with its original stack trace,
                // so the caller sees the underlying error after it has been logged.
                throw;
            }
        }

        private void ConvertCustomFileTypes(SettingsV2015SR3 source, SettingsV2016 destination)
        {
            Logger.Write("BEGIN Converting CustomFileTypes 2016");
            // A null source stays null on the destination rather than becoming an empty list. This
            // step has no try, so an exception from ToFileTypesList ends the whole Convert run.
            destination.CustomFileTypes = source.CustomFileTypes != null ? DataConversionHelper.ToFileTypesList(source.CustomFileTypes) : null;
            Logger.Write("END Converting CustomFileTypes 2016");
        }

        public void ConvertReportSettings(SettingsV2015SR3 source, SettingsV2016 destination)
        {
            try
            {
                // When ReportsSettings is null, neither ReportsSettings nor CustomReportEntries is
                // assigned, even if the source has custom entries. The destination then keeps
                // whatever values it already had.
                if (source.ReportsSettings != null)
                {
                    Logger.Write("Converting ReportSettings");
                    destination.ReportsSettings = source.ReportsSettings.Select(report => DataConversionHelper.ConvertReportData(report)).ToList();
                    destination.CustomReportEntries = DataConversionHelper.ConvertReportEntries(source.CustomReportEntries);
                    Logger.Write("ReportsSettings were converted successfully");
                }
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed. If the report list was converted but
                // ConvertReportEntries threw, ReportsSettings is already assigned on the
                // destination while CustomReportEntries is not.
                Logger.Write("Failed to convert ReportSettings: {0}", e);
            }
        }

        /// <summary>
        /// There is no try and no null check here. Every source property, null or not, goes to its
        /// helper, and any exception ends the whole Convert run after the report settings are done.
        /// </summary>
        public void ConvertGeneralSettings(SettingsV2015SR3 source, SettingsV2016 destination)
        {
            destination.AuthorizationSettings = DataConversionHelper.ConvertAuthorizationSettings(source.AuthorizationSettings);
            destination.AutoUpdateSettings = DataConversionHelper.ConvertAutoupdateSettings(source.AutoUpdateSettings);
            destination.DatabaseSettings = DataConversionHelper.ConvertDatabaseSettings(source.DatabaseSettings);
            destination.NotificationsSettingsData = DataConversionHelper.ConvertNotificationsSettings(source.NotificationsSettingsData);
            destination.Miscellaneous = DataConversionHelper.ConvertMiscellaneousSettings(source.Miscellaneous);
            destination.ActivityLogging = DataConversionHelper.ConvertActivityLoggingSettings(source.ActivityLogging);
            destination.Licensing = DataConversionHelper.ConvertLicensing(source.Licensing);
        }

        public void ConvertAllPolicies(SettingsV2015SR3 source, SettingsV2016 destination)
        {
            // Null lists stay null. A non-null list is mapped element by element into a new List,
            // so one rule that fails to convert aborts this step and the rest of Convert.
            destination.Policies = source.Policies != null ? source.Policies.Select(policy => DataConversionHelper.ConvertRule(policy)).ToList() : null;
            destination.RemotePolicies = source.RemotePolicies != null ? source.RemotePolicies.Select(policy => DataConversionHelper.ConvertRemoteRule(policy)).ToList() : null;
        }

        public void ConvertProxySettings(SettingsV2015SR3 source, SettingsV2016 destination)
        {
            // Like ConvertGeneralSettings, this step passes each source value to its helper as is,
            // with no guard.
            destination.ProxySettingsData = DataConversionHelper.ConvertProxySettingsData(source.ProxySettingsData);
            destination.ProxyCacheSettingsData = DataConversionHelper.ConvertProxyCacheSettings(source.ProxyCacheSettingsData);
            destination.ProxyHttpsSettingsData = DataConversionHelper.ConvertProxyHttpsSettings(source.ProxyHttpsSettingsData);
            destination.ProxyHiddenSettingsData = DataConversionHelper.ConvertProxyHiddenSettings(source.ProxyHiddenSettingsData);
        }

        public void ConvertSearchSettings(SettingsV2015SR3 source, SettingsV2016 destination)
        {
            destination.SearchTermsSettingsData = DataConversionHelper.ConvertSearchTermsSettings(source.SearchTermsSettingsData);
        }

        /// <summary>
        /// Unlike the agent steps, there is no null check; the helper receives the source value as
        /// it is. Anything the helper throws is logged and swallowed, which leaves
        /// SecurityEnginesSettings unassigned.
        /// </summary>
        public void ConvertSecurityEnginesSettings(SettingsV2015SR3 source, SettingsV2016 destination)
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

        public void ConvertAgentListenerSettings(SettingsV2015SR3 source, SettingsV2016 destination)
        {
            try
            {
                // A null source skips the assignment, so the destination keeps its previous
                // AgentListenerSettings.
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

        public void ConvertAgentsInfoData(SettingsV2015SR3 source, SettingsV2016 destination)
        {
            try
            {
                // The same rule as the listener step applies: a null source leaves the destination
                // value untouched.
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

        public void ConvertProxyPacData(SettingsV2015SR3 source, SettingsV2016 destination)
        {
            try
            {
                if (source.ProxyPacContent != null)
                {
                    Logger.Write("Converting ProxyPacData");
                    // The string is assigned directly with no helper, and a null source leaves the
                    // destination's content as it was.
                    destination.ProxyPacContent = source.ProxyPacContent;
                    Logger.Write("ProxyPacData were converted successfully");
                }
            }
            catch (Exception e)
            {
                Logger.Write("Failed to convert ProxyPacData: {0}", e);
            }
        }

        public void ConvertInfoModalFlags(SettingsV2015SR3 source, SettingsV2016 destination)
        {
            try
            {
                Logger.Write("Converting InfoModalFlags");
                // No null check is made here. The helper gets the source flags as they are, and a
                // failure is only logged.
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
