using System;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace WebMonDataImporterTool
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain(new Settings()));
            // Detaches the embedded engine from the validated file before the runtime shuts down;
            // under Mono the process otherwise hangs on exit.
            FbConnection.ClearAllPools();
        }
    }
}
