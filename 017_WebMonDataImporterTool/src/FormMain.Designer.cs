namespace WebMonDataImporterTool
{
    partial class FormMain
    {
        /// Required designer variable.
        private System.ComponentModel.IContainer components = null;

        /// Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            openFileDialog = new System.Windows.Forms.OpenFileDialog();
            backgroundWorker = new System.ComponentModel.BackgroundWorker();
            wizard = new Gui.Wizard.Wizard();
            wizardPageSelectVersion = new Gui.Wizard.WizardPage();
            Import = new System.Windows.Forms.TabControl();
            tabPage1 = new System.Windows.Forms.TabPage();
            rbWebMon10 = new System.Windows.Forms.RadioButton();
            lblWebMon10Info = new System.Windows.Forms.Label();
            lblWebMon2015Info = new System.Windows.Forms.Label();
            rbWebMon2015SR2 = new System.Windows.Forms.RadioButton();
            tabPage2 = new System.Windows.Forms.TabPage();
            rbWebMon11 = new System.Windows.Forms.RadioButton();
            lblWebMon11Info = new System.Windows.Forms.Label();
            lblVersionInfo = new System.Windows.Forms.Label();
            headerVersion = new Gui.Wizard.Header();
            wizardPageWelcome = new Gui.Wizard.WizardPage();
            infoPageWelcome = new Gui.Wizard.InfoPage();
            wizardPageFinish = new Gui.Wizard.WizardPage();
            infoPageFinish = new Gui.Wizard.InfoPage();
            wizardPageProgress = new Gui.Wizard.WizardPage();
            progressBar = new System.Windows.Forms.ProgressBar();
            lblStatus = new System.Windows.Forms.Label();
            lblStatusText = new System.Windows.Forms.Label();
            headerProgress = new Gui.Wizard.Header();
            wizardPageSelectStartDate = new Gui.Wizard.WizardPage();
            lblStartDateInfo = new System.Windows.Forms.Label();
            dateTimePicker = new System.Windows.Forms.DateTimePicker();
            lblNote = new System.Windows.Forms.Label();
            headerStartDate = new Gui.Wizard.Header();
            wizardPageSelectFolder = new Gui.Wizard.WizardPage();
            pnlSelectDatabaseType = new System.Windows.Forms.Panel();
            rbSqlServer = new System.Windows.Forms.RadioButton();
            rbFirebird = new System.Windows.Forms.RadioButton();
            lblDatabaseType = new System.Windows.Forms.Label();
            pnlTestConnection = new System.Windows.Forms.Panel();
            pbLoading = new System.Windows.Forms.PictureBox();
            lblTestingSettings = new System.Windows.Forms.Label();
            pnlSqlServerDbSettings = new System.Windows.Forms.Panel();
            groupBoxAuthType = new System.Windows.Forms.GroupBox();
            txtPassword = new System.Windows.Forms.TextBox();
            lblPassword = new System.Windows.Forms.Label();
            rbSqlServerAuth = new System.Windows.Forms.RadioButton();
            rbWindowsAuth = new System.Windows.Forms.RadioButton();
            txtUserName = new System.Windows.Forms.TextBox();
            lblUserName = new System.Windows.Forms.Label();
            txtDatabaseName = new System.Windows.Forms.TextBox();
            lblDatabaseName = new System.Windows.Forms.Label();
            txtSqlServerAddress = new System.Windows.Forms.TextBox();
            lblSqlServerAddress = new System.Windows.Forms.Label();
            lblSqlServerInfo = new System.Windows.Forms.Label();
            pnlFirebirdDbSettings = new System.Windows.Forms.Panel();
            edPath = new System.Windows.Forms.TextBox();
            btnBrowse = new System.Windows.Forms.Button();
            lblFolderInfo = new System.Windows.Forms.Label();
            headerFolder = new Gui.Wizard.Header();
            wizard.SuspendLayout();
            wizardPageSelectVersion.SuspendLayout();
            Import.SuspendLayout();
            tabPage1.SuspendLayout();
            tabPage2.SuspendLayout();
            wizardPageWelcome.SuspendLayout();
            wizardPageFinish.SuspendLayout();
            wizardPageProgress.SuspendLayout();
            wizardPageSelectStartDate.SuspendLayout();
            wizardPageSelectFolder.SuspendLayout();
            pnlSelectDatabaseType.SuspendLayout();
            pnlTestConnection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pbLoading)).BeginInit();
            pnlSqlServerDbSettings.SuspendLayout();
            groupBoxAuthType.SuspendLayout();
            pnlFirebirdDbSettings.SuspendLayout();
            SuspendLayout();
            // 
            // backgroundWorker
            // 
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.DoWork += backgroundWorker_DoWork;
            backgroundWorker.ProgressChanged += backgroundWorker_ProgressChanged;
            backgroundWorker.RunWorkerCompleted += backgroundWorker_RunWorkerCompleted;
            // 
            // wizard
            // 
            resources.ApplyResources(wizard, "wizard");
            wizard.Controls.Add(wizardPageSelectVersion);
            wizard.Controls.Add(wizardPageWelcome);
            wizard.Controls.Add(wizardPageFinish);
            wizard.Controls.Add(wizardPageProgress);
            wizard.Controls.Add(wizardPageSelectStartDate);
            wizard.Controls.Add(wizardPageSelectFolder);
            wizard.Name = "wizard";
            wizard.Pages.AddRange(new Gui.Wizard.WizardPage[] { wizardPageWelcome, wizardPageSelectVersion, wizardPageSelectFolder, wizardPageSelectStartDate, wizardPageProgress, wizardPageFinish });
            wizard.CloseFromCancel += wizard_CloseFromCancel;
            // 
            // wizardPageSelectVersion
            // 
            wizardPageSelectVersion.Controls.Add(Import);
            wizardPageSelectVersion.Controls.Add(lblVersionInfo);
            wizardPageSelectVersion.Controls.Add(headerVersion);
            resources.ApplyResources(wizardPageSelectVersion, "wizardPageSelectVersion");
            wizardPageSelectVersion.IsFinishPage = false;
            wizardPageSelectVersion.Name = "wizardPageSelectVersion";
            wizardPageSelectVersion.CloseFromNext += wizardPageSelectVersion_CloseFromNext;
            wizardPageSelectVersion.Enter += wizardPageSelectVersion_Enter;
            // 
            // Import
            // 
            Import.Controls.Add(tabPage1);
            Import.Controls.Add(tabPage2);
            resources.ApplyResources(Import, "Import");
            Import.Name = "Import";
            Import.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(rbWebMon10);
            tabPage1.Controls.Add(lblWebMon10Info);
            tabPage1.Controls.Add(lblWebMon2015Info);
            tabPage1.Controls.Add(rbWebMon2015SR2);
            resources.ApplyResources(tabPage1, "tabPage1");
            tabPage1.Name = "tabPage1";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // rbWebMon10
            // 
            resources.ApplyResources(rbWebMon10, "rbWebMon10");
            rbWebMon10.Checked = true;
            rbWebMon10.Name = "rbWebMon10";
            rbWebMon10.TabStop = true;
            rbWebMon10.UseVisualStyleBackColor = true;
            // 
            // lblWebMon10Info
            // 
            resources.ApplyResources(lblWebMon10Info, "lblWebMon10Info");
            lblWebMon10Info.Name = "lblWebMon10Info";
            // 
            // lblWebMon2015Info
            // 
            resources.ApplyResources(lblWebMon2015Info, "lblWebMon2015Info");
            lblWebMon2015Info.Name = "lblWebMon2015Info";
            // 
            // rbWebMon2015SR2
            // 
            resources.ApplyResources(rbWebMon2015SR2, "rbWebMon2015SR2");
            rbWebMon2015SR2.Name = "rbWebMon2015SR2";
            rbWebMon2015SR2.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(rbWebMon11);
            tabPage2.Controls.Add(lblWebMon11Info);
            resources.ApplyResources(tabPage2, "tabPage2");
            tabPage2.Name = "tabPage2";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // rbWebMon11
            // 
            rbWebMon11.Checked = true;
            resources.ApplyResources(rbWebMon11, "rbWebMon11");
            rbWebMon11.Name = "rbWebMon11";
            rbWebMon11.TabStop = true;
            rbWebMon11.UseVisualStyleBackColor = true;
            // 
            // lblWebMon11Info
            // 
            resources.ApplyResources(lblWebMon11Info, "lblWebMon11Info");
            lblWebMon11Info.Name = "lblWebMon11Info";
            // 
            // lblVersionInfo
            // 
            resources.ApplyResources(lblVersionInfo, "lblVersionInfo");
            lblVersionInfo.Name = "lblVersionInfo";
            // 
            // headerVersion
            // 
            headerVersion.BackColor = System.Drawing.SystemColors.Control;
            headerVersion.CausesValidation = false;
            resources.ApplyResources(headerVersion, "headerVersion");
            headerVersion.Image = (System.Drawing.Image)resources.GetObject("headerVersion.Image");
            headerVersion.Name = "headerVersion";
            // 
            // wizardPageWelcome
            // 
            wizardPageWelcome.Controls.Add(infoPageWelcome);
            resources.ApplyResources(wizardPageWelcome, "wizardPageWelcome");
            wizardPageWelcome.IsFinishPage = false;
            wizardPageWelcome.Name = "wizardPageWelcome";
            wizardPageWelcome.CloseFromNext += wizardPageWelcome_CloseFromNext;
            // 
            // infoPageWelcome
            // 
            infoPageWelcome.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(infoPageWelcome, "infoPageWelcome");
            infoPageWelcome.Image = (System.Drawing.Image)resources.GetObject("infoPageWelcome.Image");
            infoPageWelcome.Name = "infoPageWelcome";
            // 
            // wizardPageFinish
            // 
            wizardPageFinish.Controls.Add(infoPageFinish);
            resources.ApplyResources(wizardPageFinish, "wizardPageFinish");
            wizardPageFinish.IsFinishPage = false;
            wizardPageFinish.Name = "wizardPageFinish";
            wizardPageFinish.ShowFromNext += wizardPageFinish_ShowFromNext;
            // 
            // infoPageFinish
            // 
            infoPageFinish.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(infoPageFinish, "infoPageFinish");
            infoPageFinish.Image = (System.Drawing.Image)resources.GetObject("infoPageFinish.Image");
            infoPageFinish.Name = "infoPageFinish";
            // 
            // wizardPageProgress
            // 
            wizardPageProgress.Controls.Add(progressBar);
            wizardPageProgress.Controls.Add(lblStatus);
            wizardPageProgress.Controls.Add(lblStatusText);
            wizardPageProgress.Controls.Add(headerProgress);
            resources.ApplyResources(wizardPageProgress, "wizardPageProgress");
            wizardPageProgress.IsFinishPage = false;
            wizardPageProgress.Name = "wizardPageProgress";
            wizardPageProgress.CloseFromNext += wizardPageProgress_CloseFromNext;
            wizardPageProgress.ShowFromNext += wizardPageProgress_ShowFromNext;
            // 
            // progressBar
            // 
            resources.ApplyResources(progressBar, "progressBar");
            progressBar.Name = "progressBar";
            // 
            // lblStatus
            // 
            resources.ApplyResources(lblStatus, "lblStatus");
            lblStatus.Name = "lblStatus";
            // 
            // lblStatusText
            // 
            resources.ApplyResources(lblStatusText, "lblStatusText");
            lblStatusText.Name = "lblStatusText";
            // 
            // headerProgress
            // 
            headerProgress.BackColor = System.Drawing.SystemColors.Control;
            headerProgress.CausesValidation = false;
            resources.ApplyResources(headerProgress, "headerProgress");
            headerProgress.Image = (System.Drawing.Image)resources.GetObject("headerProgress.Image");
            headerProgress.Name = "headerProgress";
            // 
            // wizardPageSelectStartDate
            // 
            wizardPageSelectStartDate.Controls.Add(lblStartDateInfo);
            wizardPageSelectStartDate.Controls.Add(dateTimePicker);
            wizardPageSelectStartDate.Controls.Add(lblNote);
            wizardPageSelectStartDate.Controls.Add(headerStartDate);
            resources.ApplyResources(wizardPageSelectStartDate, "wizardPageSelectStartDate");
            wizardPageSelectStartDate.IsFinishPage = false;
            wizardPageSelectStartDate.Name = "wizardPageSelectStartDate";
            wizardPageSelectStartDate.CloseFromNext += wizardPageSelectStartDate_CloseFromNext;
            // 
            // lblStartDateInfo
            // 
            resources.ApplyResources(lblStartDateInfo, "lblStartDateInfo");
            lblStartDateInfo.Name = "lblStartDateInfo";
            // 
            // dateTimePicker
            // 
            resources.ApplyResources(dateTimePicker, "dateTimePicker");
            dateTimePicker.Name = "dateTimePicker";
            // 
            // lblNote
            // 
            resources.ApplyResources(lblNote, "lblNote");
            lblNote.Name = "lblNote";
            // 
            // headerStartDate
            // 
            headerStartDate.BackColor = System.Drawing.SystemColors.Control;
            headerStartDate.CausesValidation = false;
            resources.ApplyResources(headerStartDate, "headerStartDate");
            headerStartDate.Image = (System.Drawing.Image)resources.GetObject("headerStartDate.Image");
            headerStartDate.Name = "headerStartDate";
            // 
            // wizardPageSelectFolder
            // 
            wizardPageSelectFolder.Controls.Add(pnlSelectDatabaseType);
            wizardPageSelectFolder.Controls.Add(pnlTestConnection);
            wizardPageSelectFolder.Controls.Add(pnlSqlServerDbSettings);
            wizardPageSelectFolder.Controls.Add(pnlFirebirdDbSettings);
            wizardPageSelectFolder.Controls.Add(headerFolder);
            resources.ApplyResources(wizardPageSelectFolder, "wizardPageSelectFolder");
            wizardPageSelectFolder.IsFinishPage = false;
            wizardPageSelectFolder.Name = "wizardPageSelectFolder";
            wizardPageSelectFolder.CloseFromNext += wizardPageSelectFolder_CloseFromNext;
            // 
            // pnlSelectDatabaseType
            // 
            pnlSelectDatabaseType.Controls.Add(rbSqlServer);
            pnlSelectDatabaseType.Controls.Add(rbFirebird);
            pnlSelectDatabaseType.Controls.Add(lblDatabaseType);
            resources.ApplyResources(pnlSelectDatabaseType, "pnlSelectDatabaseType");
            pnlSelectDatabaseType.Name = "pnlSelectDatabaseType";
            // 
            // rbSqlServer
            // 
            resources.ApplyResources(rbSqlServer, "rbSqlServer");
            rbSqlServer.Name = "rbSqlServer";
            rbSqlServer.UseVisualStyleBackColor = true;
            rbSqlServer.CheckedChanged += DatabaseTypeChanged;
            // 
            // rbFirebird
            // 
            resources.ApplyResources(rbFirebird, "rbFirebird");
            rbFirebird.Name = "rbFirebird";
            rbFirebird.UseVisualStyleBackColor = true;
            rbFirebird.CheckedChanged += DatabaseTypeChanged;
            // 
            // lblDatabaseType
            // 
            resources.ApplyResources(lblDatabaseType, "lblDatabaseType");
            lblDatabaseType.Name = "lblDatabaseType";
            // 
            // pnlTestConnection
            // 
            pnlTestConnection.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pnlTestConnection.Controls.Add(pbLoading);
            pnlTestConnection.Controls.Add(lblTestingSettings);
            resources.ApplyResources(pnlTestConnection, "pnlTestConnection");
            pnlTestConnection.Name = "pnlTestConnection";
            // 
            // pbLoading
            // 
            resources.ApplyResources(pbLoading, "pbLoading");
            pbLoading.Name = "pbLoading";
            pbLoading.TabStop = false;
            // 
            // lblTestingSettings
            // 
            resources.ApplyResources(lblTestingSettings, "lblTestingSettings");
            lblTestingSettings.Name = "lblTestingSettings";
            // 
            // pnlSqlServerDbSettings
            // 
            pnlSqlServerDbSettings.Controls.Add(groupBoxAuthType);
            pnlSqlServerDbSettings.Controls.Add(txtDatabaseName);
            pnlSqlServerDbSettings.Controls.Add(lblDatabaseName);
            pnlSqlServerDbSettings.Controls.Add(txtSqlServerAddress);
            pnlSqlServerDbSettings.Controls.Add(lblSqlServerAddress);
            pnlSqlServerDbSettings.Controls.Add(lblSqlServerInfo);
            resources.ApplyResources(pnlSqlServerDbSettings, "pnlSqlServerDbSettings");
            pnlSqlServerDbSettings.Name = "pnlSqlServerDbSettings";
            // 
            // groupBoxAuthType
            // 
            groupBoxAuthType.Controls.Add(txtPassword);
            groupBoxAuthType.Controls.Add(lblPassword);
            groupBoxAuthType.Controls.Add(rbSqlServerAuth);
            groupBoxAuthType.Controls.Add(rbWindowsAuth);
            groupBoxAuthType.Controls.Add(txtUserName);
            groupBoxAuthType.Controls.Add(lblUserName);
            resources.ApplyResources(groupBoxAuthType, "groupBoxAuthType");
            groupBoxAuthType.Name = "groupBoxAuthType";
            groupBoxAuthType.TabStop = false;
            // 
            // txtPassword
            // 
            txtPassword.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            resources.ApplyResources(txtPassword, "txtPassword");
            txtPassword.Name = "txtPassword";
            txtPassword.TextChanged += SqlServerSettingsChanged;
            // 
            // lblPassword
            // 
            resources.ApplyResources(lblPassword, "lblPassword");
            lblPassword.Name = "lblPassword";
            // 
            // rbSqlServerAuth
            // 
            resources.ApplyResources(rbSqlServerAuth, "rbSqlServerAuth");
            rbSqlServerAuth.Name = "rbSqlServerAuth";
            rbSqlServerAuth.TabStop = true;
            rbSqlServerAuth.UseVisualStyleBackColor = true;
            rbSqlServerAuth.CheckedChanged += AuthenticationTypeChanged;
            // 
            // rbWindowsAuth
            // 
            resources.ApplyResources(rbWindowsAuth, "rbWindowsAuth");
            rbWindowsAuth.Name = "rbWindowsAuth";
            rbWindowsAuth.TabStop = true;
            rbWindowsAuth.UseVisualStyleBackColor = true;
            rbWindowsAuth.CheckedChanged += AuthenticationTypeChanged;
            // 
            // txtUserName
            // 
            txtUserName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            resources.ApplyResources(txtUserName, "txtUserName");
            txtUserName.Name = "txtUserName";
            txtUserName.TextChanged += SqlServerSettingsChanged;
            // 
            // lblUserName
            // 
            resources.ApplyResources(lblUserName, "lblUserName");
            lblUserName.Name = "lblUserName";
            // 
            // txtDatabaseName
            // 
            txtDatabaseName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            resources.ApplyResources(txtDatabaseName, "txtDatabaseName");
            txtDatabaseName.Name = "txtDatabaseName";
            txtDatabaseName.TextChanged += SqlServerSettingsChanged;
            // 
            // lblDatabaseName
            // 
            resources.ApplyResources(lblDatabaseName, "lblDatabaseName");
            lblDatabaseName.Name = "lblDatabaseName";
            // 
            // txtSqlServerAddress
            // 
            txtSqlServerAddress.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            resources.ApplyResources(txtSqlServerAddress, "txtSqlServerAddress");
            txtSqlServerAddress.Name = "txtSqlServerAddress";
            txtSqlServerAddress.TextChanged += SqlServerSettingsChanged;
            // 
            // lblSqlServerAddress
            // 
            resources.ApplyResources(lblSqlServerAddress, "lblSqlServerAddress");
            lblSqlServerAddress.Name = "lblSqlServerAddress";
            // 
            // lblSqlServerInfo
            // 
            resources.ApplyResources(lblSqlServerInfo, "lblSqlServerInfo");
            lblSqlServerInfo.Name = "lblSqlServerInfo";
            // 
            // pnlFirebirdDbSettings
            // 
            pnlFirebirdDbSettings.Controls.Add(edPath);
            pnlFirebirdDbSettings.Controls.Add(btnBrowse);
            pnlFirebirdDbSettings.Controls.Add(lblFolderInfo);
            resources.ApplyResources(pnlFirebirdDbSettings, "pnlFirebirdDbSettings");
            pnlFirebirdDbSettings.Name = "pnlFirebirdDbSettings";
            // 
            // edPath
            // 
            edPath.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            resources.ApplyResources(edPath, "edPath");
            edPath.Name = "edPath";
            // 
            // btnBrowse
            // 
            resources.ApplyResources(btnBrowse, "btnBrowse");
            btnBrowse.Name = "btnBrowse";
            btnBrowse.UseVisualStyleBackColor = true;
            btnBrowse.Click += btnBrowse_Click;
            // 
            // lblFolderInfo
            // 
            resources.ApplyResources(lblFolderInfo, "lblFolderInfo");
            lblFolderInfo.Name = "lblFolderInfo";
            // 
            // headerFolder
            // 
            headerFolder.BackColor = System.Drawing.SystemColors.Control;
            headerFolder.CausesValidation = false;
            resources.ApplyResources(headerFolder, "headerFolder");
            headerFolder.Image = (System.Drawing.Image)resources.GetObject("headerFolder.Image");
            headerFolder.Name = "headerFolder";
            // 
            // FormMain
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(wizard);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            Name = "FormMain";
            FormClosing += FormMain_FormClosing;
            Load += FormMain_Load;
            wizard.ResumeLayout(false);
            wizardPageSelectVersion.ResumeLayout(false);
            Import.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            tabPage2.ResumeLayout(false);
            wizardPageWelcome.ResumeLayout(false);
            wizardPageFinish.ResumeLayout(false);
            wizardPageProgress.ResumeLayout(false);
            wizardPageProgress.PerformLayout();
            wizardPageSelectStartDate.ResumeLayout(false);
            wizardPageSelectFolder.ResumeLayout(false);
            pnlSelectDatabaseType.ResumeLayout(false);
            pnlSelectDatabaseType.PerformLayout();
            pnlTestConnection.ResumeLayout(false);
            pnlTestConnection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pbLoading)).EndInit();
            pnlSqlServerDbSettings.ResumeLayout(false);
            pnlSqlServerDbSettings.PerformLayout();
            groupBoxAuthType.ResumeLayout(false);
            groupBoxAuthType.PerformLayout();
            pnlFirebirdDbSettings.ResumeLayout(false);
            pnlFirebirdDbSettings.PerformLayout();
            ResumeLayout(false);

        }

        #endregion

        private Gui.Wizard.Wizard wizard;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private Gui.Wizard.WizardPage wizardPageWelcome;
        private Gui.Wizard.WizardPage wizardPageSelectVersion;
        private Gui.Wizard.Header headerVersion;
        private Gui.Wizard.WizardPage wizardPageSelectStartDate;
        private Gui.Wizard.Header headerStartDate;
        private Gui.Wizard.WizardPage wizardPageSelectFolder;
        private Gui.Wizard.Header headerFolder;
        private System.Windows.Forms.Label lblFolderInfo;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.TextBox edPath;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.DateTimePicker dateTimePicker;
        private System.Windows.Forms.Label lblStartDateInfo;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.Label lblVersionInfo;
        private Gui.Wizard.WizardPage wizardPageProgress;
        private Gui.Wizard.Header headerProgress;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblStatusText;
        private System.Windows.Forms.ProgressBar progressBar;
        private Gui.Wizard.WizardPage wizardPageFinish;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        private Gui.Wizard.InfoPage infoPageWelcome;
        private Gui.Wizard.InfoPage infoPageFinish;
        private System.Windows.Forms.Label lblDatabaseType;
        private System.Windows.Forms.RadioButton rbSqlServer;
        private System.Windows.Forms.RadioButton rbFirebird;
        private System.Windows.Forms.Panel pnlFirebirdDbSettings;
        private System.Windows.Forms.Panel pnlSqlServerDbSettings;
        private System.Windows.Forms.Label lblSqlServerInfo;
        private System.Windows.Forms.TextBox txtSqlServerAddress;
        private System.Windows.Forms.GroupBox groupBoxAuthType;
        private System.Windows.Forms.TextBox txtDatabaseName;
        private System.Windows.Forms.Label lblDatabaseName;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.RadioButton rbSqlServerAuth;
        private System.Windows.Forms.RadioButton rbWindowsAuth;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Label lblSqlServerAddress;
        private System.Windows.Forms.Label lblTestingSettings;
        private System.Windows.Forms.Panel pnlTestConnection;
        private System.Windows.Forms.Panel pnlSelectDatabaseType;
        private System.Windows.Forms.PictureBox pbLoading;
        private System.Windows.Forms.TabControl Import;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label lblWebMon10Info;
        private System.Windows.Forms.Label lblWebMon11Info;
        private System.Windows.Forms.RadioButton rbWebMon2015SR2;
        private System.Windows.Forms.Label lblWebMon2015Info;
        private System.Windows.Forms.RadioButton rbWebMon10;
        private System.Windows.Forms.RadioButton rbWebMon11;
    }
}
