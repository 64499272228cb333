/*
 * Base for converters that move settings from a container of SourceVersion into another container.
 * The source version is fixed when the object is built.
 */
using WebMon.Upgrade.Common.Interfaces;

namespace WebMon.Upgrade.Common
{
    public abstract class SettingsConverterBase : ISettingsConverter
    {
        private SettingsVersion sourceVersion;
        
        /// <summary>
        /// Converts the old container's settings into the new container.
        /// </summary>
        /// <param name="oldContainer">Source container.</param>
        /// <param name="newContainer">Target container.</param>
        public abstract void Convert(SettingsContainerBase oldContainer, SettingsContainerBase newContainer);

        public SettingsVersion SourceVersion
        {
            get { return sourceVersion; }
        }
        
        public SettingsConverterBase(SettingsVersion inVersion)
        {
            sourceVersion = inVersion;
        }

        /// <summary>
        /// Empty by default. A subclass may override it to work on the final settings folder.
        /// </summary>
        public virtual void CleanupFinalFolder(string webmonPath)
        {
        }
    }
}
