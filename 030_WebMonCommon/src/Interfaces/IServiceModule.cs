namespace WebMon.Common.Interfaces
{
    /// <summary>
    /// A part of the service that the service program composes with MEF, starts and stops.
    /// </summary>
    public interface IServiceModule
    {
        void Start();

        void Stop();
    }
}
