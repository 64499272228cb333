using System.Windows;

namespace LANDETRO.WebMonitor.UI.SplashScreen
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
