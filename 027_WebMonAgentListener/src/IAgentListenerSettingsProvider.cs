/*
 * Supplies AgentListenerSettings to the listener through a single GetSettings call.
 */
namespace WebMon.AgentListener
{
	public interface IAgentListenerSettingsProvider
	{
		AgentListenerSettings GetSettings();
	}
}
