using System;
using System.Windows.Forms;

namespace WebMonDataImporterTool
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Ends when the form closes: FbDbValidator opens its files without pooling, so no
            // attachment of the embedded engine outlives its check.
            Application.Run(new FormMain(new Settings()));
        }
    }
}
