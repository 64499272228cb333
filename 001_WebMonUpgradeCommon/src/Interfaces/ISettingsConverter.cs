namespace WebMon.Upgrade.Common.Interfaces
{
    /// <summary>
    /// The interface of the codes settings converter
    /// </summary>
    public interface ISettingsConverter
    {
        /// <summary>
        /// Converts the specified old container.
        /// </summary>
        /// <param name="oldContainer">The old container.</param>
        /// <param name="newContainer">The new container.</param>
        void Convert(SettingsContainerBase oldContainer, SettingsContainerBase newContainer);
    }
}
