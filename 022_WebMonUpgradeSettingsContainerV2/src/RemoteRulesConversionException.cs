/*
 * Carries only a message and is marked Serializable, so it can be serialized like other
 * exceptions.
 */
namespace WebMon.Upgrade.SettingsContainerV2015
{
    #region Namespaces

        using System;

    #endregion

    /// <summary>
    /// Represents errors that occur during converting XML rules to object.
    /// </summary>
    [Serializable]
    public class RemoteRulesConversionException : Exception
    {
        /// <summary>
        /// The message passes straight to Exception.
        /// </summary>
        public RemoteRulesConversionException(string message) : base(message)
        {
           
        }
    }
}
