/*
 * Drives one import job on a local service over WCF. Start sends the settings and keeps the
 * returned job id, WaitToFinish polls progress each second, and Stop cancels the job. Every call
 * opens its own short-lived service client. The only shared state is jobId, which is -1 while no
 * job is known, so Start must come first.
 */
using System;
using System.Threading;
using System.Diagnostics;
using System.ServiceModel;
using WebMonDataImporterTool.DataImporterService;

namespace WebMonDataImporterTool
{
    public class DataImporter
    {
        /// <summary>
        /// Set by Start and reset only by a successful Stop; WaitToFinish leaves it alone, so
        /// IsBusy stays true after a job completes.
        /// </summary>
        private int jobId = invalidJobId;

        private const int invalidJobId = -1;

        // How much to wait between GetProgress calls in ms
        private const int waitInterval = 1000;

        public bool IsBusy
        {
            get
            {
                return jobId != invalidJobId;
            }
        }

        public void Start(Settings settings)
        {
            DataImporterServiceClient service = null;
            try
            {
                service = new DataImporterServiceClient();
                service.Open();

                // Embedded databases always use Firebird authentication; this overwrites the
                // caller's settings object before it is logged and sent.
                if (settings.DatabaseType.GetValueOrDefault() == DatabaseType.Firebird)
                {
                    settings.AuthentificationType = AuthentificationType.FirebirdAuthentification;
                }

                Log.Trace.TraceEvent(TraceEventType.Verbose, (int)Log.Event.Issue, "Passing arguments to service:" + Environment.NewLine + settings.ToString());

                // Unset nullable values reach the service as their enum's default; EndDate is the
                // time of this call.
                var dataImporterSettings = new DataImporterSettings
                {
                    Type                    = settings.ImporterType.GetValueOrDefault(),
                    DatabaseSettings        = new DatabaseSettings
                    {
                        DatabaseType            = settings.DatabaseType.GetValueOrDefault(),
                        EmbededDatabasePath     = settings.EmbededDatabasePath,
                        AuthentificationType    = settings.AuthentificationType.GetValueOrDefault(),
                        DatabaseName            = settings.DatabaseName,
                        Password                = settings.Password,
                        SQLServerAddress        = settings.SQLServerAddress,
                        UserName                = settings.UserName,
                    },
                    StartDate               = settings.StartDate,
                    EndDate                 = DateTime.Now,
                    RunPostUpgrade          = true,
                };

                // This id makes IsBusy true; if StartJob throws, jobId keeps its old value and the
                // exception is logged and rethrown.
                jobId = service.StartJob(dataImporterSettings);
                service.Close();
            }
            catch (Exception exception)
            {
                if (service != null)
                {
                    service.Abort();
                }
                Log.Trace.TraceEvent(TraceEventType.Error, (int)Log.Event.Issue, "Failed to start data importer job: {0}", exception);
                throw;
            }
        }

        public void WaitToFinish()
        {
            if (jobId != invalidJobId)
            {
                var progress = this.GetProgress();
                // Wait until the job reports full progress or the progress can no longer be retrieved
                do
                {
                    // The wait comes before each poll, so a job that is already done still costs
                    // one second; reports of 40, 80 and then 100 end the loop after about three
                    // seconds.
                    Thread.Sleep(waitInterval);
                    progress = this.GetProgress();

                } while (progress != null && progress.Progress < 100);
            }
        }

        public void Stop()
        {
            DataImporterServiceClient service = null;
            try
            {
                service = new DataImporterServiceClient();
                service.Open();
                service.StopJob(jobId);
                service.Close();

                // Reached only after StopJob returns; on failure jobId and IsBusy stay unchanged.
                jobId = invalidJobId;
            }
            catch (Exception exception)
            {
                if (service != null)
                {
                    service.Abort();
                }
                Log.Trace.TraceEvent(TraceEventType.Warning, (int)Log.Event.Issue, "Failed to start data importer job: {0}", exception);
                throw;
            }
        }

        /// <summary>
        /// Errors are logged and swallowed, returning null, which WaitToFinish treats as the end of
        /// polling.
        /// </summary>
        public DataImporterProgress GetProgress()
        {
            DataImporterProgress progress  = null;
            DataImporterServiceClient service = null;

            try
            {
                service = new DataImporterServiceClient();
                service.Open();
                progress = service.GetJobProgress(jobId);

                service.Close();
            }
            catch (Exception exception)
            {
                if (service != null)
                {
                    service.Abort();
                }
                Log.Trace.TraceEvent(TraceEventType.Warning, (int)Log.Event.Issue, "Failed to start data importer job: {0}", exception);
           }
            return progress;
        }
    }
}
