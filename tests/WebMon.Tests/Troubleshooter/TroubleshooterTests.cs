/*
 * Runs the troubleshooter's system and product collectors against a throwaway product folder. The
 * folder holds a support output folder, a Data settings file and a DebugLogs log. xUnit builds a
 * new instance per test, so each test gets its own folder from the constructor and Dispose deletes
 * it. Each collector reports through a ProgressBar and a TextBox passed by ref and writes an XML
 * results file into the support folder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using Troubleshooter;
using Xunit;

namespace WebMon.Tests.Troubleshooter
{
    // The collections that the troubleshooter's form runs, on a product folder that the test makes.
    public class TroubleshooterTests : IDisposable
    {
        /// <summary>
        /// A GUID suffix keeps every test instance's folder separate under the temp path.
        /// </summary>
        private readonly string m_productRoot = Path.Combine(Path.GetTempPath(), "product-" + Guid.NewGuid().ToString("N"));

        public TroubleshooterTests()
        {
            Directory.CreateDirectory(Path.Combine(m_productRoot, "support"));
            Directory.CreateDirectory(Path.Combine(m_productRoot, "Data"));
            Directory.CreateDirectory(Path.Combine(m_productRoot, "DebugLogs"));
            File.WriteAllText(Path.Combine(m_productRoot, "Data", "ProxyConfig.xml"), "<ProxyConfig/>");
            File.WriteAllText(Path.Combine(m_productRoot, "DebugLogs", "Proxy.csv"), "line");
        }

        public void Dispose()
        {
            Directory.Delete(m_productRoot, true);
        }

        [Fact]
        public void CollectsSystemInformation()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\LANDETRO\WebMonitor"))
            {
                // The angle brackets force the collector to escape the value; reading it back
                // equal via InnerText shows the results XML kept it intact.
                key.SetValue("Version", "11.0 <SR1>");
            }
            var progressBar = new ProgressBar();
            var textBox = new TextBox();
            var collector = new sysInfo(ref progressBar, "support", m_productRoot, 5);
            // The text box is filled with the collector's list of items before the run that
            // updates it.
            textBox.Text = collector.getSystemInformationToCollect();

            Assert.True(collector.processCollectSystemInformation("", ref textBox));

            Assert.Equal(progressBar.Maximum, progressBar.Value);
            Assert.Contains("(Ready)", textBox.Text);
            var results = new XmlDocument();
            results.Load(Path.Combine(m_productRoot, "support", "simoduleresults.xml"));
            Assert.Equal("11.0 <SR1>", results.SelectSingleNode("//registry/item/value").InnerText);
            // The PATH variable and the machine name are compared with what the host reports at
            // test time.
            Assert.Equal(Environment.GetEnvironmentVariable("PATH"), results.SelectSingleNode("//environmentClass/item/value").InnerText);
            Assert.Equal(SystemInformation.ComputerName, results.SelectSingleNode("//systemInformationClass/item/value").InnerText);
            Assert.NotNull(results.SelectSingleNode("//wmi/item"));
        }

        [Fact]
        public void CollectsProductInformation()
        {
            var progressBar = new ProgressBar();
            var textBox = new TextBox();
            var collector = new productInfo.MainClass("support", m_productRoot, ref progressBar, ref textBox);

            Assert.True(collector.processProductInfoCollection());

            Assert.Equal(6, progressBar.Value);
            Assert.Contains("Copying important config files  (ready)", textBox.Text);
            Assert.True(File.Exists(Path.Combine(m_productRoot, "support", "settings", "ProxyConfig.xml")));
            Assert.True(File.Exists(Path.Combine(m_productRoot, "support", "debug", "Proxy.csv")));
            // The failed msinfo32 start's exception text (with <...> in its stack trace) is escaped, so the file loads.
            string results = File.ReadAllText(Path.Combine(m_productRoot, "support", "pimoduleresults.xml"));
            // LoadXml throws on malformed XML, so this line alone proves the file is well formed.
            new XmlDocument().LoadXml(results);
            Assert.Contains("<item><name>Product</name><value>WebMonitor</value></item>", results);
            // The settings file is listed by its full source path under the product's Data folder.
            Assert.Contains("<settingsFiles><file>" + Path.Combine(m_productRoot, "Data", "ProxyConfig.xml") + " Copied </file></settingsFiles>", results);
        }
    }
}
