using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WebMonDataImporterTool;
using WebMonDataImporterTool.Gui.Wizard;

namespace WebMon.Tests.DataImporter
{
    /// <summary>
    /// Runs FormMain on a UI thread of its own application domain, which reads the wizard's
    /// App.config (its service endpoint), and works it as a user would: pages, text boxes, buttons
    /// and the message boxes it shows.
    /// </summary>
    public class WizardDriver : MarshalByRefObject
    {
        private static readonly AppDomain domain = AppDomain.CreateDomain("DataImporter", null, new AppDomainSetup
        {
            ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
            ConfigurationFile = ConfigurationFile,
        });

        public static string ConfigurationFile => System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebMonDataImporterTool.exe.config");

        /// <param name="validated">Starts with the version and a Firebird file already chosen and
        /// checked, as the folder page leaves them once its validator passes.</param>
        public static WizardDriver Create(bool validated = false)
        {
            var driver = (WizardDriver)domain.CreateInstanceAndUnwrap(typeof(WizardDriver).Assembly.FullName, typeof(WizardDriver).FullName);
            driver.Start(validated);
            return driver;
        }

        public override object InitializeLifetimeService() => null;

        /// <summary>
        /// Hosts the service stand-in in the wizard's application domain as well: under Mono, WCF leaves
        /// a completed ambient transaction on the pool threads that ran its calls, which would make the
        /// SQLite connections of later tests in this domain fail.
        /// </summary>
        public static WizardDriver OpenService(string address)
        {
            var service = (WizardDriver)domain.CreateInstanceAndUnwrap(typeof(WizardDriver).Assembly.FullName, typeof(WizardDriver).FullName);
            service.Open(address);
            return service;
        }

        private System.ServiceModel.ServiceHost host;

        private void Open(string address) => host = DataImporterServiceStub.Program.Open(address);

        public void CloseService() => host.Close();

        /// <summary>The stand-in's status and progress of a job, as "Status progress".</summary>
        public string Job(int jobId)
        {
            var job = ((DataImporterServiceStub.DataImporterService)host.SingletonInstance).GetJobProgress(jobId);
            return job.Status + " " + job.Progress;
        }

        // One UI thread for every wizard of the run: BackgroundWorker's progress reaches only the
        // first thread that ran a message loop under Mono.
        private static readonly Control ui = StartUiThread();
        private FormMain form;

        private static Control StartUiThread()
        {
            Control control = null;
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                try
                {
                    control = new Control();
                    control.CreateControl();
                }
                finally
                {
                    ready.Set();   // also when the display can't be opened: the tests fail instead of hanging
                }
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            return control;
        }

        private void Start(bool validated)
        {
            var settings = !validated ? new Settings() : new Settings
            {
                ImporterType = WebMonDataImporterTool.DataImporterService.DataImporterType.From10,
                DatabaseType = WebMonDataImporterTool.DataImporterService.DatabaseType.Firebird,
                EmbededDatabasePath = "/data/WEBMON.FDB",
            };
            var shown = new ManualResetEvent(false);
            ui.Invoke(new Action(() =>
            {
                form = new FormMain(settings);
                form.Shown += (s, e) =>
                {
                    // After Load, whose authentication default clears the flag.
                    typeof(FormMain).GetField("validServerSettings", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, validated);
                    shown.Set();
                };
                form.Show();
            }));
            shown.WaitOne(10000);
        }

        private T Field<T>(string name) => (T)typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        private T OnUi<T>(Func<T> f) => (T)ui.Invoke(f);

        public string Page => OnUi(() => Field<Wizard>("wizard").Pages.Single(p => p.Visible).Name);

        public int Progress => OnUi(() => Field<ProgressBar>("progressBar").Value);

        public string FinishTitle => OnUi(() => Field<InfoPage>("infoPageFinish").PageTitle);

        /// <summary>The authentication the import job was started with.</summary>
        public WebMonDataImporterTool.DataImporterService.AuthentificationType? Authentication => OnUi(() => Field<Settings>("settings").AuthentificationType);

        public bool Closed => OnUi(() => form.IsDisposed);

        public void Next() => ui.BeginInvoke(new Action(() => Field<Wizard>("wizard").btnNext.PerformClick()));

        public void Cancel() => ui.BeginInvoke(new Action(() => ((Button)typeof(Wizard).GetField("btnCancel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Field<Wizard>("wizard"))).PerformClick()));

        public void SetPath(string path) => OnUi(() => Field<TextBox>("edPath").Text = path);

        /// <summary>Waits for the next message box, answers it and returns its text.</summary>
        public string Answer(DialogResult answer)
        {
            for (int i = 0; i < 200; i++)
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
                if (box != null)
                {
                    var text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    box.Invoke(new Action(() => box.DialogResult = answer));
                    return text;
                }
                Thread.Sleep(100);
            }
            return null;
        }

        public string Resource(string name) => new System.Resources.ResourceManager("WebMonDataImporterTool.Properties.Resources", typeof(FormMain).Assembly).GetString(name);

        public void Close() => ui.BeginInvoke(new Action(() => form.Close()));
    }
}
