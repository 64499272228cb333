/*
 * Abstract base for one version of the settings. Subclasses load and save the settings either to a
 * folder or to a single container file, and pass them around as SettingsOptions. The version is
 * fixed when the object is built and is exposed read-only.
 */
using System;

namespace WebMon.Upgrade.Common
{
    public abstract class SettingsContainerBase
    {
        private SettingsVersion version;
        
        /// <summary>
        /// Loads this settings version from the specified folder.
        /// </summary>
        /// <param name="webmonPath">Path of the folder to load from.</param>
        /// <returns>Settings options.</returns>
        public abstract SettingsOptions LoadFromPath(string webmonPath);

        /// <summary>
        /// Saves this settings version to the specified folder.
        /// </summary>
        /// <param name="webmonPath">Path of the folder where to save.</param>
        /// <param name="saveOptions">Save options.</param>
        public abstract void SaveToPath(string webmonPath, SettingsOptions saveOptions);

        /// <summary>
        /// Reads the settings of this version from a single container file. It is the counterpart
        /// of SaveToContainerFile.
        /// </summary>
        public abstract SettingsOptions LoadFromContainerFile(string filePath);

        /// <summary>
        /// Saves this settings version to a container file.
        /// </summary>
        /// <param name="filePath">Path of the container file.</param>
        /// <param name="saveOptions">Save options.</param>
        public abstract void SaveToContainerFile(string filePath, SettingsOptions saveOptions);

        public SettingsVersion Version
        {
            get { return version; }
        }

        public SettingsContainerBase(SettingsVersion v)
        {
            version = v;
        }
    }
}
