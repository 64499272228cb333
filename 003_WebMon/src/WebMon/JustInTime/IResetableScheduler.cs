/*
 * Contract for a scheduler that runs a WorkerHandler every given number of seconds, up to a
 * maximum iteration count, with start and stop handlers.
 */
namespace WebMon.JustInTime
{
    public delegate void WorkerHandler();

    public interface IResetableScheduler
    {
        void Initialize(WorkerHandler worker, uint scheduleIntervalInSeconds, uint maximumIterations);
        void SetStartHandler(WorkerHandler startHandler);
        void SetStopHandler(WorkerHandler stopHandler);

        bool IsActive();
        void Reset();
        void Start();
    }
}
