/*
 * Runs a page-by-page import wizard in which each page's CloseFromNext handler picks the next page
 * from what settings already holds (version, validated database settings, start date), so pages
 * whose data is already known are skipped. Database settings are checked on a thread-pool thread
 * through an asynchronous delegate; on success the callback sets validServerSettings and calls
 * wizard.Next again, and any edit to the server fields, database type or version clears that flag.
 * On the progress page a BackgroundWorker starts the DataImporter, polls its progress once per
 * interval, feeds the progress bar and hands the final result to the finish page. Closing or
 * cancelling stops the importer and the worker if they are busy.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WebMonDataImporterTool.DataImporterService;
using WebMonDataImporterTool.Gui.Wizard;
using WebMonDataImporterTool.Properties;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using Microsoft.Win32;
using System.IO;
using System.Security;

namespace WebMonDataImporterTool
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Key under HKLM whose "Path" value is read by GetWebMonitorDataPath; the default database
        /// folder is that value with "Data" appended.
        /// </summary>
        const string registryKeyPath = @"SOFTWARE\LANDETRO\WebMonitor";
        const string registryKeyPathName = "Path";
        /// <summary>
        /// Default database file name, joined to the data folder by SetPath and preselected in the
        /// open-file dialog.
        /// </summary>
        const string webMonDatabaseName = "WEBMON.FDB";
        /// <summary>
        /// Milliseconds the worker sleeps between two progress queries, so the UI is updated about
        /// once per second.
        /// </summary>
        const int waitInterval = 1000;

        /// <summary>
        /// Shared state: navigation handlers read it to decide which page comes next, and the whole
        /// object is passed to dataImporter.Start.
        /// </summary>
        readonly Settings settings;
        readonly DataImporter dataImporter;
        /// <summary>
        /// Version checked when the version page was entered, compared on leaving to detect a
        /// changed choice.
        /// </summary>
        DataImporterType previouslySelectedVersion;
        /// <summary>
        /// True only after the asynchronous validation passed; cleared by any change to SQL fields,
        /// database type, authentication type or version. It is written from the validation
        /// callback thread and read on the UI thread.
        /// </summary>
        private bool validServerSettings;
        /// <summary>
        /// Chosen anew each time the folder page is left and used by ValidateDatabaseSettings on
        /// the background thread.
        /// </summary>
        private IDbValidator dbValidator;

        public FormMain(Settings settings)
        {
            InitializeComponent();

            this.settings = settings;
            dataImporter = new DataImporter();
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            // Checking this raises AuthenticationTypeChanged, which sets
            // settings.AuthentificationType, disables the user and password boxes and clears
            // validServerSettings.
            rbWindowsAuth.Checked = true;
            lblTestingSettings.Text = Resources.WebMonTestingSqlSettings;
            SetupWebMonVerRbExclusiveCheck();
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Failures while stopping the import are only logged so that closing the form goes on.
            if (dataImporter.IsBusy)
            {
                // Close connection to wcf service
                try
                {
                    dataImporter.Stop();
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0,
                                         "Failed connect to the service: {0}", ex);
                }
            }

            // CancelAsync only sets CancellationPending; the DoWork loop sees it at its next
            // check, after at most one sleep interval.
            if (backgroundWorker.IsBusy)
            {
                backgroundWorker.CancelAsync();
            }
        }

        private void wizard_CloseFromCancel(object sender, CancelEventArgs e)
        {
            bool confirm;

            // A different prompt is shown while an import runs; answering No sets e.Cancel and
            // keeps the wizard open.
            if (dataImporter.IsBusy || backgroundWorker.IsBusy)
            {
                confirm =
                    MessageBox.Show(Resources.ExitConfirmationImportInProgress, Resources.WebMonImporter, MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Information) ==
                    DialogResult.Yes;
            }
            else
            {
                confirm =
                    MessageBox.Show(Resources.ExitConfirmation, Resources.WebMonImporter, MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Information) ==
                    DialogResult.Yes;
            }
            e.Cancel = !confirm;
        }

        /// <summary>
        /// Chooses the first page whose data is missing: no stored version leads to the version
        /// page, a stored version without validated settings to the folder page, no start date to
        /// the date page, and otherwise straight to the progress page, whose ShowFromNext starts
        /// the import.
        /// </summary>
        private void wizardPageWelcome_CloseFromNext(object sender, PageEventArgs e)
        {
            // The later pages read the version from the radio buttons.
            SetCheckedVersion(settings.ImporterType.GetValueOrDefault());
            if (settings.ImporterType == null)
            {
                e.Page = wizardPageSelectVersion;
                // With no stored version the 10 version is preselected.
                SetCheckedVersion(DataImporterType.From10);
            }
            else if (!validServerSettings)
            {
                e.Page = wizardPageSelectFolder;

                // Prefills only when both the stored path and the text box are empty; SetPath then
                // falls back to the registry data folder plus the default file name.
                if ((String.IsNullOrWhiteSpace(settings.EmbededDatabasePath)) && 
                    (String.IsNullOrWhiteSpace(GetPath())))
                {
                    SetPath(settings.EmbededDatabasePath, settings.ImporterType.GetValueOrDefault());
                }
            }
            else if (settings.StartDate == null)
            {
                e.Page = wizardPageSelectStartDate;
                // StartDate is null in this branch, so SetStartDate shows the date one year before
                // today.
                SetStartDate(settings.StartDate);
            }
            else
            {
                e.Page = wizardPageProgress;
            }
        }

        private void wizardPageSelectVersion_Enter(object sender, EventArgs e)
        {
            // Recorded on Enter so that leaving the page can tell whether the user changed the
            // version.
            previouslySelectedVersion = GetCheckedVersion();
        }

        private void wizardPageSelectVersion_CloseFromNext(object sender, PageEventArgs e)
        {
            DataImporterType currentlySelectedVersion = GetCheckedVersion();
            // A different version drops the stored path and any earlier validation, which forces
            // the folder page below.
            if (previouslySelectedVersion != currentlySelectedVersion)
            {
                settings.EmbededDatabasePath = string.Empty;
                validServerSettings = false;
            }

            if (!validServerSettings)
            {
                e.Page = wizardPageSelectFolder;
                // After a version change the path is always empty here, so the default path for
                // the new version is filled in.
                if ((String.IsNullOrWhiteSpace(settings.EmbededDatabasePath)))
                {
                    SetPath(settings.EmbededDatabasePath, currentlySelectedVersion);
                    if (!settings.DatabaseType.HasValue)
                    {
                        // Checking Firebird raises DatabaseTypeChanged, which stores the type and
                        // shows the Firebird panel.
                        rbFirebird.Checked = true;
                    }
                    rbSqlServer.Enabled = true;
                }
                
            }
            else if (settings.StartDate == null)
            {
                e.Page = wizardPageSelectStartDate;
                SetStartDate(settings.StartDate);
            }
            else
            {
                // Only this branch stores ImporterType; the other branches store it when the
                // folder or date page is left.
                settings.ImporterType = GetCheckedVersion();
                e.Page = wizardPageProgress;
            }
        }

        /// <summary>
        /// True disables all input panels and wizard navigation and shows the testing overlay on
        /// top; false reverses both. It is also reached through BeginInvoke from the validation
        /// thread.
        /// </summary>
        private void ToggleTestingConnection(bool state)
        {
            pnlSelectDatabaseType.Enabled = pnlFirebirdDbSettings.Enabled = pnlSqlServerDbSettings.Enabled = !state;
            pnlTestConnection.Visible = state;
            if (state)
            {
                pnlTestConnection.Visible = true;
                pnlTestConnection.BringToFront();
            }
            else
            {
                pnlTestConnection.SendToBack();
                pnlTestConnection.Visible = false;
            }
            wizard.SetNavigationEnabledState(!state);
        }

        private void wizardPageSelectFolder_CloseFromNext(object sender, PageEventArgs e)
        {
            DataImporterType selectedVersion = GetCheckedVersion();
            // Snapshot of the controls taken on the UI thread, so the background validation never
            // touches controls; DatabaseType and AuthentificationType come from settings, which
            // the radio-button handlers keep in step with the UI.
            var configuration = new DatabaseSettings
            {
                DatabaseType = settings.DatabaseType.GetValueOrDefault(),
                EmbededDatabasePath = this.GetPath(),
                SQLServerAddress = this.txtSqlServerAddress.Text,
                AuthentificationType = settings.AuthentificationType.GetValueOrDefault(),
                UserName = this.txtUserName.Text,
                Password = this.txtPassword.Text,
                DatabaseName = this.txtDatabaseName.Text
            };

            // Wrapped in a delegate so that BeginInvoke runs the validation on a thread-pool
            // thread while the UI stays responsive.
            Func<DataImporterType, DatabaseSettings, bool> validaVersion = ValidateDatabaseSettings;

            // MsSql gets the SQL validator; every other type, including an unset one, gets the
            // Firebird validator.
            dbValidator = configuration.DatabaseType == DatabaseType.MsSql
                               ? (IDbValidator) new SqlDbValidator()
                               : new FbDbValidator();
               
            // When not yet validated, validation starts; for Firebird it is preceded by
            // ValidateFolder, which shows a warning and returns false when the file is missing.
            if ((!validServerSettings)
                && (settings.DatabaseType == DatabaseType.MsSql
                    || (settings.DatabaseType != DatabaseType.MsSql && ValidateFolder(selectedVersion, configuration.EmbededDatabasePath))))
            {
                validaVersion.BeginInvoke(selectedVersion, configuration, ValidateDatabaseSettingsCompleted, null);
                ToggleTestingConnection(true);
                // The page stays put; ValidateDatabaseSettingsCompleted later calls wizard.Next,
                // which re-enters this handler with validServerSettings true and takes the branch
                // below.
                e.Page = wizardPageSelectFolder;   
            }
            else if (validServerSettings)
            {
                // The snapshot is committed to settings only once validation has passed.
                settings.DatabaseType = configuration.DatabaseType;
                settings.EmbededDatabasePath = configuration.EmbededDatabasePath;
                settings.SQLServerAddress = configuration.SQLServerAddress;
                settings.AuthentificationType = configuration.AuthentificationType;
                settings.UserName = configuration.UserName;
                settings.Password = configuration.Password;
                settings.DatabaseName = configuration.DatabaseName;

                settings.ImporterType = GetCheckedVersion();

                if (settings.StartDate == null)
                {
                    e.Page = wizardPageSelectStartDate;
                    SetStartDate(settings.StartDate);
                }
                else
                {
                    e.Page = wizardPageProgress;
                }
            }
            else
            {
                // Reached when the Firebird file check failed; the user stays on the page to
                // correct the path.
                e.Page = wizardPageSelectFolder;
            }
        }

        private void wizardPageSelectStartDate_CloseFromNext(object sender, PageEventArgs e)
        {
            // Stores version, path and start date from the controls before the import is started.
            settings.ImporterType = GetCheckedVersion();
            settings.EmbededDatabasePath = GetPath();
            settings.StartDate = GetStartDate();
            e.Page = wizardPageProgress;
        }

        private void wizardPageProgress_ShowFromNext(object sender, EventArgs e)
        {
            // Showing the progress page starts the import at once.
            StartImporter();
        }

        private void wizardPageProgress_CloseFromNext(object sender, PageEventArgs e)
        {
            e.Page = wizardPageFinish;
        }

        private void wizardPageFinish_ShowFromNext(object sender, EventArgs e)
        {
            // Cancel and Back are turned off so a finished import cannot be reopened from this
            // page.
            wizard.CancelEnabled = false;
            wizard.btnBack.Enabled = false;
        }

        private void SqlServerSettingsChanged(object sender, EventArgs e)
        {
            // Any edit to the SQL Server fields requires a new validation before the page can be
            // left.
            validServerSettings = false;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            DataImporterType selectedVersion = GetCheckedVersion();
            string path = GetPath();
            switch (selectedVersion)
            {
                case DataImporterType.From2013:
                case DataImporterType.From2015SR2:
                case DataImporterType.From10:
                case DataImporterType.From11:
                    // An empty path is kept, an existing folder is used as is, and anything else
                    // is taken as a file path, so "C:\X\Data\WEBMON.FDB" opens "C:\X\Data".
                    openFileDialog.InitialDirectory = (String.IsNullOrWhiteSpace(path))
                                                          ? path
                                                          : (Directory.Exists(path))
                                                                ? path
                                                                : Path.GetDirectoryName(path);
                    openFileDialog.FileName = webMonDatabaseName;
                    openFileDialog.Filter = "Firebird database (.fdb)|*.fdb|All Files (*.*)|*.*";

                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        SetPath(openFileDialog.FileName, selectedVersion);
                    }
                    break;
                default:
                    // Any version not listed above throws.
                    throw new ArgumentException("DataImporterType type not supported " + selectedVersion);
            }
        }

        private void DatabaseTypeChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for both the button being unchecked and the one being checked,
            // so validation is cleared either way while only the checked button's case changes the
            // panels.
            validServerSettings = false;
            RadioButton rb = sender as RadioButton;

            // Dispatches on the control Name, so renaming the designer controls means changing
            // these strings; any other name throws.
            switch (rb.Name)
            {
                case "rbFirebird":
                    if (rb.Checked)
                    {
                        settings.DatabaseType = DatabaseType.Firebird;
                        pnlFirebirdDbSettings.Visible = true;
                        pnlSqlServerDbSettings.Visible = false;
                        pnlFirebirdDbSettings.BringToFront();
                    }
                    break;
                case "rbSqlServer":
                    if (rb.Checked)
                    {
                        settings.DatabaseType = DatabaseType.MsSql;
                        pnlFirebirdDbSettings.Visible = false;
                        pnlSqlServerDbSettings.Visible = true;
                        pnlSqlServerDbSettings.BringToFront();
                    }
                    break;
                default:
                    throw new ArgumentException("Database type not supported");
            }
        }

        private void AuthenticationTypeChanged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;

            // Same Name-based dispatch as DatabaseTypeChanged; only the newly checked button
            // stores its type and toggles the credential boxes.
            switch (rb.Name)
            {
                case "rbWindowsAuth":
                    if (rb.Checked)
                    {
                        settings.AuthentificationType = AuthentificationType.WindowsAuthentification;
                        validServerSettings = false;
                        txtUserName.Enabled = txtPassword.Enabled = false;
                    }
                    break;
                case "rbSqlServerAuth":
                    if (rb.Checked)
                    {
                        settings.AuthentificationType = AuthentificationType.SQLServerAuthentification;
                        validServerSettings = false;
                        txtUserName.Enabled = txtPassword.Enabled = true;
                    }
                    break;
                default:
                    throw new ArgumentException("Database type not supported");
            }
        }


        /// <summary>
        /// Runs on a thread-pool thread: starts the remote import with the shared settings, then
        /// polls until cancelled or a final state is seen.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                dataImporter.Start(settings);

                while (!backgroundWorker.CancellationPending)
                {
                    var progress = dataImporter.GetProgress();

                    // The loop ends on null progress, on 100 percent, or on any status other than
                    // NotStarted, InProgress and UpdateSurfTime; for example 40 with InProgress
                    // reports and sleeps, while Canceled at 60 ends the loop with that result.
                    if (progress == null || progress.Progress == 100 || (progress.Status != DataImporterStatusType.InProgress
                        && progress.Status != DataImporterStatusType.NotStarted && progress.Status != DataImporterStatusType.UpdateSurfTime))
                    {
                        e.Result = progress;
                        break;
                    }

                    // ReportProgress marshals the call to ProgressChanged on the UI thread.
                    backgroundWorker.ReportProgress(progress.Progress, progress);
                    System.Threading.Thread.Sleep(waitInterval);
                }
            }
            catch (Exception ex)
            {
                // Every exception, including one from Start, becomes an ErrorOccured result, so
                // e.Error stays null and RunWorkerCompleted can read e.Result.
                var errorResult = new DataImporterProgress
                    {
                        Status = DataImporterStatusType.ErrorOccured,
                        LastError = string.Format(Resources.ServiceConnectionError, ex.Message)
                    };

                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0,
                                     "Failed connect to the service: {0}", ex);
                e.Result = errorResult;
            }
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var state = (DataImporterProgress) e.UserState;

            // The bar only moves forward: after 50 a report of 45 leaves it at 50.
            if (progressBar.Value < state.Progress)
            {
                progressBar.Value = state.Progress;
            }
            lblStatus.Text = GetStatus(state.Status);
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Result stays null when the loop ended by cancellation, and the finish page text is
            // then left unchanged.
            if (e.Result != null)
            {
                var result = (DataImporterProgress)e.Result;

                // 100 percent counts as success even when the status is not Finished.
                if ((result.Status == DataImporterStatusType.Finished) || (result.Progress == 100))
                {
                    // The title and text depend on whether the 11 version was chosen.
                    infoPageFinish.PageTitle = (rbWebMon11.Checked) ? Resources.ImportCompletedOkTitle : Resources.UpgradeCompletedOkTitle;
                    infoPageFinish.PageText = (rbWebMon11.Checked) ? Resources.ImportCompletedOkInfo : Resources.UpgradeCompletedOkInfo;
                }
                else
                {
                    infoPageFinish.PageTitle = (rbWebMon11.Checked) ? Resources.ImportFailedTitle : Resources.UpgradeFailedTitle;
                    infoPageFinish.PageText = string.Format(Resources.ImportFailedInfo, GetStatus(result.Status),
                                                            result.LastError);
                }
            }

            // Always advances; the progress page's CloseFromNext leads to the finish page.
            wizard.Next();
        }

        /// <summary>
        /// Only checks that the file exists, with a version-specific warning; versions other than
        /// the three listed throw.
        /// </summary>
        private bool ValidateFolder(DataImporterType version, string path)
        {
            bool res = true;
            switch (version)
            {
                case DataImporterType.From2015SR2:
                    if (!File.Exists(path))
                    {
                        MessageBox.Show(Resources.WebMon2015DatabaseNotFound, Resources.WebMonImporter, MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                        res = false;
                    }
                    break;
                case DataImporterType.From10:
                    if(!File.Exists(path))
                    {
                        MessageBox.Show(Resources.WebMonDatabaseNotFound, Resources.WebMonImporter, MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                        res = false;
                    }
                    break;
                case DataImporterType.From11:
                    if (!File.Exists(path))
                    {
                        MessageBox.Show(Resources.WebMon11DatabaseNotFound, Resources.WebMonImporter, MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                        res = false;
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException("version", version, null);
            }

            return res;
        }

        /// <summary>
        /// Runs on the thread-pool thread started in wizardPageSelectFolder_CloseFromNext and maps
        /// each validator result to a message and a pass or fail value.
        /// </summary>
        private bool ValidateDatabaseSettings(DataImporterType version, DatabaseSettings configuration)
        {
            var result = (DbValidationResult)dbValidator.ValidateDatabase(version, configuration);

            // The testing overlay is removed on the UI thread whatever the outcome.
            BeginInvoke(new Action(() => ToggleTestingConnection(false)));

            switch (result)
            {
                case DbValidationResult.Valid:
                    return true;
                case DbValidationResult.NokNotLatestVersion:
                    // The message depends on whether the 11 version (the import) is checked.
                    MessageBox.Show(rbWebMon11.Checked ? Resources.ImportNotLatestDBVersion : Resources.UpgradeNotLatestDBVersion, Resources.WebMonImporter, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                case DbValidationResult.NokSourceDbIsDestinationDb:
                    MessageBox.Show(Resources.SourceDbIsDestinationDB, Resources.WebMonImporter, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                case DbValidationResult.NokInvalidSqlDatabase:
                    MessageBox.Show(Resources.WebMonInvalidSqlDatabaseName, Resources.WebMonImporter, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                // Untrusted domain and login failure share one message.
                case DbValidationResult.NokUntrustedDomain:
                case DbValidationResult.NokLoginFailed:
                    MessageBox.Show(Resources.WebMonLoginFailed, Resources.WebMonImporter, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                case DbValidationResult.NokInvalidFbConnectionData:
                    MessageBox.Show(Resources.WebMonInvalidFbConnectionData, Resources.WebMonImporter, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                case DbValidationResult.NokInvalidSqlConnectionData:
                    MessageBox.Show(Resources.WebMonInvalidSqlConnectionData, Resources.WebMonImporter, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                case DbValidationResult.NotSupportedDBVersion:
                    MessageBox.Show(Resources.NotSupportedDBVersion, Resources.WebMonImporter, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                case DbValidationResult.NotMatchDBVersion:
                    MessageBox.Show(Resources.NotMatchDBVersion, Resources.WebMonImporter, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                // Any other result shows a generic error and counts as invalid.
                default:
                    MessageBox.Show(Resources.GenericError, Resources.WebMonImporter, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
            }
        }

        private void ValidateDatabaseSettingsCompleted(IAsyncResult ar)
        {
            // The AsyncResult yields the delegate that was started, whose EndInvoke returns the
            // bool result and rethrows any exception raised by the validation.
            var result = (AsyncResult) ar;
            var caller = (Func<DataImporterType, DatabaseSettings, bool>) result.AsyncDelegate;

            bool res = caller.EndInvoke(ar);
            validServerSettings = res;
            if (res)
            {
                // On success Next is marshalled to the UI thread and re-enters the folder page
                // handler, which now stores the settings and moves on.
                wizard.BeginInvoke(new Action(() => wizard.Next()));
            }
        }

        /// <summary>
        /// Builds a SQL Server connection string with a 20-second timeout; for example address
        /// "srv" and database "db" with Windows authentication give "Connection Timeout=20; Data
        /// Source=srv; Initial Catalog="db";Trusted_Connection=Yes", while SQL authentication
        /// appends user and password instead.
        /// </summary>
        private string GetConnectionString(DatabaseSettings configuration)
        {
            string connectionString =
                string.Format("Connection Timeout=20; Data Source={0}; Initial Catalog=\"{1}\";",
                              configuration.SQLServerAddress,
                              configuration.DatabaseName);

            if (configuration.AuthentificationType == AuthentificationType.WindowsAuthentification)
            {
                connectionString += "Trusted_Connection=Yes";
            }
            else
            {
                connectionString += string.Format("Trusted_Connection=False; User ID={0}; Password={1};",
                                                  configuration.UserName, configuration.Password);
            }
            return connectionString;
        }

        private void SetCheckedVersion(DataImporterType type)
        {
            // All three are assigned so exactly one ends up checked.
            rbWebMon2015SR2.Checked = type == DataImporterType.From2015SR2;
            rbWebMon10.Checked = type == DataImporterType.From10;
            rbWebMon11.Checked = type == DataImporterType.From11;
        }

        private DataImporterType GetCheckedVersion()
        {
            // Checked in this order; From10 is also the result when none is checked.
            if (this.rbWebMon2015SR2.Checked)
                return DataImporterType.From2015SR2;
            else if (this.rbWebMon11.Checked)
                return DataImporterType.From11;
            else
                return DataImporterType.From10;
        }

        private void SetPath(string path, DataImporterType type)
        {
            switch (type)
            {
                case DataImporterType.From2015SR2:
                case DataImporterType.From10:
                case DataImporterType.From11:
                    // A blank path becomes registry data folder plus the default file name; with
                    // no registry value this is just the file name.
                    if (String.IsNullOrWhiteSpace(path))
                    {
                        path = Path.Combine(GetWebMonitorDataPath(), webMonDatabaseName);
                    }
                    edPath.AutoCompleteSource = AutoCompleteSource.FileSystem;
                    break;
                default:
                    // Any type not listed throws before the text box is touched.
                    throw new ArgumentOutOfRangeException("type", type, null);
            }

            edPath.Text = path;
            edPath.AutoCompleteSource = AutoCompleteSource.None;
        }

        private string GetPath()
        {
            return edPath.Text;
        }

        private void SetStartDate(DateTime? dateTime)
        {
            // A missing date defaults to today minus one year; the time part is dropped.
            if (dateTime == null)
            {
                DateTime date = DateTime.Today;
                dateTime = date.AddYears(-1);
            }

            dateTimePicker.Value = dateTime.GetValueOrDefault().Date;
        }

        private DateTime GetStartDate()
        {
            // The time of day is dropped so the import starts at midnight of the chosen day.
            return dateTimePicker.Value.Date;
        }

        private void StartImporter()
        {
            // Back and Next stay disabled for the whole run; RunWorkerCompleted moves on by
            // calling wizard.Next itself.
            wizard.btnBack.Enabled = false;
            wizard.btnNext.Enabled = false;
            backgroundWorker.RunWorkerAsync();
        }

        private string GetStatus(DataImporterStatusType status)
        {
            switch (status)
            {
                case DataImporterStatusType.Canceled:
                    return Resources.StatusCanceled;
                case DataImporterStatusType.ErrorOccured:
                    return Resources.StatusErrorOccurred;
                case DataImporterStatusType.Finished:
                    return Resources.StatusFinished;
                case DataImporterStatusType.InProgress:
                    return Resources.StatusInProgress;
                case DataImporterStatusType.NotStarted:
                    return Resources.StatusNotStarted;
                case DataImporterStatusType.UpdateSurfTime:
                    return Resources.UpdateSurfTime;
                // Unknown statuses show the not-started text.
                default:
                    return Resources.StatusNotStarted;
            }
        }

        private string GetWebMonitorDataPath()
        {
            string data = ReadValueFromRegistry(registryKeyPath, registryKeyPathName);

            if (!String.IsNullOrEmpty(data))
            {
                // Plain concatenation with no separator, so the stored value has to end with a
                // backslash: "C:\App\" gives "C:\App\Data".
                data = data + "Data";
            }

            return data;
        }


        /// <summary>
        /// This method is used to set up the choice between radio buttons. ID est only one importer version can be selected
        /// within step 1 of the wizard.
        /// </summary>
        private void SetupWebMonVerRbExclusiveCheck()
        {
            // These radio buttons sit on different tab pages, so Windows Forms does not group them
            // automatically.
            List<RadioButton> rbuttons = new List<RadioButton> { this.rbWebMon2015SR2, this.rbWebMon10, this.rbWebMon11 };
            rbuttons.ForEach(r => r.CheckedChanged += (o, e) =>
                {
                    // Checking one button unchecks the others; their own handlers then see Checked
                    // false and do nothing, so there is no recursion.
                    if (r.Checked) rbuttons.ForEach(rb => rb.Checked = rb == r);
                });
        }

        /// <summary>
        ///     Allows to read the value of the key or null
        /// </summary>
        public string ReadValueFromRegistry(string path, string keyName)
        {
            // An empty string, never null, is returned when the arguments are blank or the key or
            // value is absent, which is why callers test with IsNullOrEmpty.
            string returnValue = "";

            if (!String.IsNullOrWhiteSpace(path) && !String.IsNullOrWhiteSpace(keyName))
            {
                try
                {
                    // OpenSubKey opens the key read-only and returns null when it does not exist.
                    using (var regKey = Registry.LocalMachine.OpenSubKey(path))
                    {
                        if (regKey != null)
                        {
                            object objValue = regKey.GetValue(keyName);

                            if (objValue != null)
                            {
                                returnValue = objValue.ToString();
                            }
                        }
                    }
                }
                catch (SecurityException ex)
                {
                    // The user does not have the permissions required to read from the registry key.

                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0,
                                         "Failed to start data importer job: {0}", ex);
                    // Each registry error is logged and rethrown, so it reaches the navigation
                    // handler that called SetPath.
                    throw;
                }
                catch (IOException ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0,
                                         "Failed to read value from registry: {0}", ex);
                    throw;
                }
                catch (UnauthorizedAccessException ex)
                {
                    // The user does not have the permissions required to read from the registry key. 

                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0,
                                         "Failed to read value from registry: {0}", ex);
                    throw;
                }
            }
            return returnValue;
        }
    }
}
