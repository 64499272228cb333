/*
 * The service start: composes the service modules with MEF, hands in the implementations of the
 * interfaces they import (settings and registry files in the install folder's Data folder, file
 * system, zlib), starts every module, and stops them on exit (Enter or Ctrl+C).
 * Usage: WebMon.Service.exe [install folder]   (default: the program's own folder)
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Threading;
using WebMon.Common.Interfaces;

namespace WebMon.Service
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string installFolder = args.Length > 0 ? args[0] : AppDomain.CurrentDomain.BaseDirectory;
            // Not disposed: a listener's last accept callback may still run after Stop, and the
            // process ends here anyway.
            var container = Compose(installFolder);
            var modules = container.GetExportedValues<IServiceModule>().ToList();
            foreach (var module in modules)
            {
                module.Start();
            }
            Console.WriteLine("WebMon service started with {0} module(s). Press Enter or Ctrl+C to stop.", modules.Count);

            var exit = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; exit.Set(); };
            new Thread(() => { if (Console.ReadLine() != null) exit.Set(); }) { IsBackground = true }.Start();
            exit.WaitOne();

            foreach (var module in Enumerable.Reverse(modules))
            {
                module.Stop();
            }
            Console.WriteLine("WebMon service stopped.");
            return 0;
        }

        /// <summary>
        /// The container whose IServiceModule exports are the service's modules.
        /// </summary>
        public static CompositionContainer Compose(string installFolder)
        {
            var catalog = new AggregateCatalog(
                new AssemblyCatalog(typeof(WebMon.AgentListener.AgentListener).Assembly),
                new AssemblyCatalog(typeof(WebMon.Core.ChainedNegotiateAuthenticatorModule).Assembly));
            var container = new CompositionContainer(catalog);

            var batch = new CompositionBatch();
            batch.AddExportedValue<IAgentListenerSettingsManager>(new AgentListenerSettingsManager(installFolder));
            batch.AddExportedValue<IAgentsInfoManager>(new AgentsInfoManager(installFolder));
            batch.AddExportedValue<IPolicySettings>(new PolicySettings(installFolder));
            batch.AddExportedValue<IGeneralSettings>(new GeneralSettings(installFolder));
            batch.AddExportedValue<IFile>(new FileWrapper());
            batch.AddExportedValue<IDirectory>(new DirectoryWrapper());
            batch.AddExportedValue<IZLibCompression>(new ZLibCompression());
            batch.AddExportedValue<IAesEncryption>(new AesEncryption());
            container.Compose(batch);
            return container;
        }
    }
}
