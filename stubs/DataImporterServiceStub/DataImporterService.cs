/*
 * Stand-in for the product's data-importer service (the server that imports an earlier version's
 * database into the current one), which can't be had here. It serves the wizard's
 * IDataImporterService contract: it keeps the jobs it is given, advances each one's progress with
 * the time since it started (ProgressPerSecond percent a second) until it is finished, and stops a
 * job on StopJob. No data is imported. IsDbSourceSameAsDestination compares the given file with
 * the DestinationDatabasePath setting.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.ServiceModel;
using WebMonDataImporterTool.DataImporterService;

namespace DataImporterServiceStub
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class DataImporterService : IDataImporterService
    {
        public const int ProgressPerSecond = 25;

        private class Job
        {
            public DataImporterSettings Settings;
            public DateTime Started;
            public DataImporterProgress Stopped;
        }

        private readonly Dictionary<int, Job> jobs = new Dictionary<int, Job>();
        private int lastJobId;

        public int StartJob(DataImporterSettings settings)
        {
            lock (jobs)
            {
                jobs[++lastJobId] = new Job { Settings = settings, Started = DateTime.UtcNow };
                Console.WriteLine("Job {0} started: {1} from {2}", lastJobId, settings.Type,
                                  settings.DatabaseSettings.EmbededDatabasePath ?? settings.DatabaseSettings.DatabaseName);
                return lastJobId;
            }
        }

        public void StopJob(int jobId)
        {
            lock (jobs)
            {
                Job job;
                if (jobs.TryGetValue(jobId, out job) && job.Stopped == null)
                {
                    var progress = Progress(job);
                    if (progress.Status == DataImporterStatusType.InProgress)
                    {
                        progress.Status = DataImporterStatusType.Canceled;
                    }
                    job.Stopped = progress;
                    Console.WriteLine("Job {0} stopped: {1} at {2}%", jobId, progress.Status, progress.Progress);
                }
            }
        }

        public DataImporterProgress GetJobProgress(int jobId)
        {
            lock (jobs)
            {
                Job job;
                if (!jobs.TryGetValue(jobId, out job))
                {
                    return new DataImporterProgress { Status = DataImporterStatusType.ErrorOccured, LastError = "Unknown job " + jobId };
                }
                return job.Stopped ?? Progress(job);
            }
        }

        public bool IsAnyJobPending()
        {
            lock (jobs)
            {
                return jobs.Values.Any(j => j.Stopped == null && Progress(j).Status == DataImporterStatusType.InProgress);
            }
        }

        public bool IsDbSourceSameAsDestination(DatabaseSettings settings)
        {
            string destination = ConfigurationManager.AppSettings["DestinationDatabasePath"];
            return !string.IsNullOrEmpty(destination) && !string.IsNullOrEmpty(settings.EmbededDatabasePath)
                   && string.Equals(Path.GetFullPath(destination), Path.GetFullPath(settings.EmbededDatabasePath), StringComparison.OrdinalIgnoreCase);
        }

        private static DataImporterProgress Progress(Job job)
        {
            int progress = (int)Math.Min(100, (DateTime.UtcNow - job.Started).TotalSeconds * ProgressPerSecond);
            return new DataImporterProgress
            {
                Progress = progress,
                Status = progress < 100 ? DataImporterStatusType.InProgress : DataImporterStatusType.Finished,
            };
        }
    }
}
