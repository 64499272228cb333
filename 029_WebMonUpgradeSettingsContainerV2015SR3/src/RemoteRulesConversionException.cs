using System;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    /// <summary> 
    /// Exception which is thrown when a remote rule could not be converted to a rule. 
    /// </summary> 
    [Serializable]
    public class RemoteRulesConversionException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the class with the custom reason for the exception to occur.
        /// </summary>
        /// <param name="message">The message which describes the reason for the exception.</param>
        public RemoteRulesConversionException(string message)
            : base(message)
        {
        }
    }
}
