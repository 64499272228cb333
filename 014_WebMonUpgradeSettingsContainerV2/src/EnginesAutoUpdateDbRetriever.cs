/*
 * Supplies auto-update settings for each engine type. A static constructor fills lookup tables
 * that map engines to configuration item names. GetEngineSettings then takes one of three routes:
 * fixed values for patch files, three separate configuration items for the engines that have named
 * items, or one antivirus update record found through an antivirus identifier.
 */
namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System.Collections.Generic;

    internal static class EnginesAutoUpdateDbRetriever
    {
        /// <summary>
        /// These three tables must always hold the same keys, because GetEngineSettings checks only
        /// this one before indexing the other two.
        /// </summary>
        private static Dictionary<EngineType, string> enabledDbItemNames = new Dictionary<EngineType, string>();
        private static Dictionary<EngineType, string> notifySuccesfullUpdateDbItemNames = new Dictionary<EngineType, string>();
        private static Dictionary<EngineType, string> checkIntervalDbItemNames = new Dictionary<EngineType, string>();

        /// <summary>
        /// Holds only the three antivirus engines and is read by the last fallback in
        /// GetEngineSettings.
        /// </summary>
        private static Dictionary<EngineType, string> antivirusIds = new Dictionary<EngineType, string>();

        static EnginesAutoUpdateDbRetriever()
        {
            enabledDbItemNames.Add(EngineType.ThreatTrack, Resources.DbItemName_TTUpdatesEnabled);
            notifySuccesfullUpdateDbItemNames.Add(EngineType.ThreatTrack, Resources.DbItemName_TTUpdatesNotify);
            checkIntervalDbItemNames.Add(EngineType.ThreatTrack, Resources.DbItemName_TTUpdatesCheckInterval);

            enabledDbItemNames.Add(EngineType.AntiPhishing, Resources.DbItemName_AntiPHUpdatesEnabledConfig);
            notifySuccesfullUpdateDbItemNames.Add(EngineType.AntiPhishing, Resources.DbItemName_AntiPHUpdatesNotifyConfig);
            checkIntervalDbItemNames.Add(EngineType.AntiPhishing, Resources.DbItemName_AntiPHUpdatesCheckIntervalConfig);

            enabledDbItemNames.Add(EngineType.BrightCloud, Resources.DbItemName_BrightcloudUpdatesEnabledConfig);
            notifySuccesfullUpdateDbItemNames.Add(EngineType.BrightCloud, Resources.DbItemName_BrightcloudUpdatesNotifyConfig);
            checkIntervalDbItemNames.Add(EngineType.BrightCloud, Resources.DbItemName_BrightcloudUpdatesCheckIntervalConfig);

            antivirusIds.Add(EngineType.Kaspersky, Resources.DbItemName_KasperskyAntivirusId);
            antivirusIds.Add(EngineType.BitDefender, Resources.DbItemName_BitdefenderAntivirusId);
            antivirusIds.Add(EngineType.Vipre, Resources.DbItemName_VipreAntivirusId);
        }

        public static EngineAutoUpdateSettings GetEngineSettings(string webmonPath, EngineType engineType)
        {
            ConfigDBHelper dbHelper = new ConfigDBHelper(webmonPath);

            if (engineType == EngineType.PatchFiles)
            {
                // Patch files read nothing from the database. The interval 10080 equals 7 days ×
                // 24 hours × 60 minutes, which matches the weekly note.
                return new EngineAutoUpdateSettings
                {
                    CheckInterval = 10080, // weekly
                    Enabled = true,
                    NotifySuccessfullUpdates = true
                };
            }

            // Covers ThreatTrack, AntiPhishing and BrightCloud. Each of these reads its enabled
            // flag, its notification flag and its interval as three separate configuration items.
            if (enabledDbItemNames.ContainsKey(engineType))
            {
                return new EngineAutoUpdateSettings
                {
                    Enabled = dbHelper.GetItemBoolValue(enabledDbItemNames[engineType]),
                    NotifySuccessfullUpdates = dbHelper.GetItemBoolValue(notifySuccesfullUpdateDbItemNames[engineType]),
                    CheckInterval = dbHelper.GetItemIntValue(checkIntervalDbItemNames[engineType]),
                };
            }

            // Among the defined values, only Kaspersky, BitDefender and Vipre reach this line. Any
            // other value makes the dictionary indexer throw KeyNotFoundException.
            return dbHelper.GetAntivirusUpdateSettings(antivirusIds[engineType]);
        }
    }
}
