/*
 * Starts the data-importer service stand-in on the ServiceAddress setting (BasicHttpBinding) and
 * serves until the process is ended (Ctrl+C).
 */
using System;
using System.Configuration;
using System.ServiceModel;
using System.Threading;
using WebMonDataImporterTool.DataImporterService;

namespace DataImporterServiceStub
{
    public static class Program
    {
        public static ServiceHost Open(string address)
        {
            var host = new ServiceHost(new DataImporterService(), new Uri(address));
            // Exact: listens on the address's own host (127.0.0.1) alone, not on every interface.
            host.AddServiceEndpoint(typeof(IDataImporterService), new BasicHttpBinding { HostNameComparisonMode = HostNameComparisonMode.Exact }, "");
            host.Open();
            return host;
        }

        static void Main()
        {
            string address = ConfigurationManager.AppSettings["ServiceAddress"];
            using (Open(address))
            {
                Console.WriteLine("Data importer service stand-in listening on " + address);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
