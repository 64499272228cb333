using System;
using System.IO;
using System.Windows.Forms;

namespace Troubleshooter
{
    static class Program
    {
        /// <summary>
        /// Starts the troubleshooter for the product folder given as the first argument, else the folder it runs from.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            string productRootPath = args.Length > 0 ? args[0] : Path.GetDirectoryName(Application.ExecutablePath);
            Application.Run(new FormTroubleshooter(productRootPath));
        }
    }
}
