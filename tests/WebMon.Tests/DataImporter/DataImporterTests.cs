/*
 * Drives the data-importer wizard through WizardDriver against the stub service and checks the
 * pages it reaches, the message boxes it shows and the state of the import job. xUnit builds a new
 * instance for each test, so each test opens its own stub at the endpoint address read from the
 * wizard's configuration and assigns its own wizard. Dispose closes both. Next and Cancel are
 * posted to the UI thread, so page changes arrive later and every move is followed by WaitFor.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using WebMonDataImporterTool.DataImporterService;
using Xunit;

namespace WebMon.Tests.DataImporter
{
    /// <summary>
    /// The data-importer wizard (017) against the service stand-in, hosted here on the client
    /// endpoint of the wizard's App.config.
    /// </summary>
    public class DataImporterTests : IDisposable
    {
        private readonly WizardDriver service;
        private WizardDriver wizard;

        public DataImporterTests()
        {
            // Single requires exactly one endpoint element in the configuration; the wizard's
            // client calls that address.
            string address = XDocument.Load(WizardDriver.ConfigurationFile)
                                      .Descendants("endpoint").Single().Attribute("address").Value;
            service = WizardDriver.OpenService(address);
        }

        public void Dispose()
        {
            if (!wizard.Closed)
            {
                wizard.Close();
            }
            // Close is only posted, so this waits up to 50 polls of 100 ms, five seconds in all,
            // for the form to be disposed before the service closes.
            for (int i = 0; i < 50 && !wizard.Closed; i++) Thread.Sleep(100);
            service.CloseService();
        }

        private static void WaitFor(Func<bool> condition, int seconds = 20)
        {
            // With the default 20 seconds this polls up to 200 times; the final assertion turns a
            // timeout into a test failure instead of a hang.
            for (int i = 0; i < seconds * 10 && !condition(); i++) Thread.Sleep(100);
            Assert.True(condition());
        }

        // The Firebird choice: its file check refuses before the validator loads Firebird's client
        // (which under the test host empties the WCF client section read from App.config; a real
        // file is tried by hand, see the README).
        [Theory]
        [InlineData("")]
        [InlineData("/nonexistent/WEBMON.FDB")]
        public void DatabasePageRefusesEmptyPathOrMissingFileWithTheFormsMessage(string path)
        {
            wizard = WizardDriver.Create();
            Assert.Equal("wizardPageWelcome", wizard.Page);
            wizard.Next();
            WaitFor(() => wizard.Page == "wizardPageSelectVersion");
            wizard.Next();
            WaitFor(() => wizard.Page == "wizardPageSelectFolder");
            wizard.SetPath(path);
            wizard.Next();
            // Answer polls for the message box raised by the posted Next click, confirms it with
            // OK and returns its text; an empty path and a missing file must both give this same
            // resource text.
            Assert.Equal(wizard.Resource("WebMonDatabaseNotFound"), wizard.Answer(DialogResult.OK));
            Assert.Equal("wizardPageSelectFolder", wizard.Page);
        }

        [Fact]
        public void ImportJobRunsOnTheServiceToDone()
        {
            wizard = WizardDriver.Create(validated: true);
            wizard.Next();
            WaitFor(() => wizard.Page == "wizardPageSelectStartDate");
            wizard.Next();
            WaitFor(() => wizard.Page == "wizardPageProgress");
            WaitFor(() => wizard.Progress > 0);
            WaitFor(() => wizard.Page == "wizardPageFinish");
            // The stored version 10 is checked when the version page is skipped.
            Assert.Equal(wizard.Resource("UpgradeCompletedOkTitle"), wizard.FinishTitle);
            Assert.Equal(AuthentificationType.FirebirdAuthentification, wizard.Authentication);
        }

        [Fact]
        public void CancelStopsTheRunningJob()
        {
            wizard = WizardDriver.Create(validated: true);
            wizard.Next();
            WaitFor(() => wizard.Page == "wizardPageSelectStartDate");
            wizard.Next();
            WaitFor(() => wizard.Progress > 0);
            wizard.Cancel();
            Assert.Equal(wizard.Resource("ExitConfirmationImportInProgress"), wizard.Answer(DialogResult.Yes));
            WaitFor(() => wizard.Closed);
            // The service is new for each test, so the cancelled import is expected to be job 1;
            // Job returns its status and progress as two space-separated fields.
            string[] job = service.Job(1).Split(' ');
            Assert.Equal(DataImporterStatusType.Canceled.ToString(), job[0]);
            Assert.True(int.Parse(job[1]) < 100);
        }
    }
}
