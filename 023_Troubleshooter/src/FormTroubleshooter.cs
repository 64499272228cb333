/*
 * Windows Forms window that previews and collects diagnostic data into a support subfolder of a
 * given product root. The constructor builds a fixed layout and creates the support folder. It
 * then hands the shared progress bar to sysInfo, and that bar plus the product text box to
 * MainClass, and fills the system text box with the items to gather. The Collect button runs the
 * system step and then the product step, and reports each outcome in the status label.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using productInfo;
using Troubleshooter.Properties;

namespace Troubleshooter
{
    /// <summary>
    /// Shows what will be collected into the support folder of the product folder and collects it:
    /// system information through sysInfo, product information through productInfo.MainClass.
    /// </summary>
    public class FormTroubleshooter : Form
    {
        public const string SupportFolder = "support";
        private const int WMITimeToLive = 30;

        private ProgressBar progressBar = new ProgressBar();
        private TextBox txtSystemInfo = new TextBox();
        private TextBox txtProductInfo = new TextBox();
        private Button btnCollect = new Button();
        private Label lblStatus = new Label();
        private sysInfo systemInfo;
        private MainClass productInfo;

        public FormTroubleshooter(string productRootPath)
        {
            Text = "Troubleshooter";
            ClientSize = new Size(640, 440);
            Controls.Add(new PictureBox { Image = Resources.LANDETROLeftBanner, Bounds = new Rectangle(0, 0, 120, 440), SizeMode = PictureBoxSizeMode.StretchImage });
            Controls.Add(new PictureBox { Image = Resources.LANDETROLogo, Bounds = new Rectangle(130, 10, 200, 40), SizeMode = PictureBoxSizeMode.StretchImage });
            foreach (TextBox txb in new[] { txtSystemInfo, txtProductInfo })
            {
                txb.Multiline = true;
                txb.ReadOnly = true;
                txb.ScrollBars = ScrollBars.Vertical;
            }
            txtSystemInfo.Bounds = new Rectangle(130, 60, 500, 140);
            txtProductInfo.Bounds = new Rectangle(130, 210, 500, 120);
            progressBar.Bounds = new Rectangle(130, 340, 500, 20);
            lblStatus.Bounds = new Rectangle(130, 370, 380, 40);
            btnCollect.Bounds = new Rectangle(530, 400, 100, 28);
            btnCollect.Text = "Collect";
            btnCollect.Click += (sender, e) => Collect();
            Controls.AddRange(new Control[] { txtSystemInfo, txtProductInfo, progressBar, lblStatus, btnCollect });

            // CreateDirectory also creates missing parent folders and does nothing when the folder
            // already exists, so opening the form again over the same root does not fail.
            Directory.CreateDirectory(Path.Combine(productRootPath, SupportFolder));
            // Both collectors receive the same progressBar field by reference, so either may
            // reconfigure the one bar the form shows.
            systemInfo = new sysInfo(ref progressBar, SupportFolder, productRootPath, WMITimeToLive);
            txtSystemInfo.Text = systemInfo.getSystemInformationToCollect();
            productInfo = new MainClass(SupportFolder, productRootPath, ref progressBar, ref txtProductInfo);
        }

        private void Collect()
        {
            btnCollect.Enabled = false;
            Cursor = Cursors.WaitCursor;
            // The product information set the bar's maximum to its own count: count the system items again.
            txtSystemInfo.Text = systemInfo.getSystemInformationToCollect();
            // Runs synchronously inside the click handler, so the window does not repaint until
            // both steps return; the product step runs even when the system step returned false.
            bool systemInfoCollected = systemInfo.processCollectSystemInformation("", ref txtSystemInfo);
            bool productInfoCollected = productInfo.processProductInfoCollection();
            Cursor = Cursors.Default;
            // Example: a failed system step with a successful product step shows "System
            // information: failed", then "Product information: collected" on a second line.
            lblStatus.Text = "System information: " + (systemInfoCollected ? "collected" : "failed")
                + "\r\nProduct information: " + (productInfoCollected ? "collected" : "failed");
        }
    }
}
