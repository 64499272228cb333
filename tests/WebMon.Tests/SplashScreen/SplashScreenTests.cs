using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using Xunit;

namespace WebMon.Tests.SplashScreen
{
    public class SplashScreenTests
    {
        [Fact]
        public void MainWindowIsCompiledWhereTheStartUriPoints()
        {
            // The built assembly is only read (no WPF here): App.xaml's StartupUri "MainWindow.xaml" resolves to the root.
            var assembly = Assembly.LoadFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LANDETRO.WebMonitor.UI.SplashScreen.exe"));
            using (var reader = new ResourceReader(assembly.GetManifestResourceStream("LANDETRO.WebMonitor.UI.SplashScreen.g.resources")))
            {
                Assert.Contains("mainwindow.baml", reader.Cast<DictionaryEntry>().Select(e => (string)e.Key));
            }
        }
    }
}
