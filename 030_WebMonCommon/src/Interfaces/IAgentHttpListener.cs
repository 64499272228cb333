/*
 * A listener for agents that its owner starts and stops by explicit calls.
 */
namespace WebMon.Common.Interfaces
{
    public interface IAgentHttpListener
    {
        void StartListening();

        void StopListening();
    }
}
