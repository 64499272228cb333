/*
 * Shows a splash window with an animated picture while a background thread polls the local web UI
 * about once a second until it answers, then opens its home page in the default browser. Unless
 * the probe got a 401, the thread next waits up to 30 seconds on a named global event before
 * closing the window on the UI thread. Left-dragging moves the window and a right click closes it.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace LANDETRO.WebMonitor.UI.SplashScreen
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private const string webUIAddress = "http://127.0.0.1:1007/";
        private const string pictureResourceName = "LANDETRO.WebMonitor.UI.SplashScreen.Images.progress.gif";
        private const string uiEventName = @"Global\WebMonitor0716BDA1-B5DB-4883-97E9-AEDB37A817C4Event";
        private const string userAgent = "WebMonStarter";

        public MainWindow()
        {
            InitializeComponent();

            this.Loaded += (sender, e) =>
            {
               // The picture is set in Loaded, after InitializeComponent has created
               // pictureBoxLoading.
               pictureBoxLoading.Image = System.Drawing.Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream(MainWindow.pictureResourceName));

                Thread checkThread = new Thread(() =>
                {
                    bool isConnected = false;
                    bool isRedirected = false;
                    // Any successful response ends the loop; a 401 also ends it and marks the
                    // session as redirected so the event wait is skipped. Any other failure, such
                    // as a refused connection, just repeats the loop.
                    while (!isConnected)
                    {
                        // The delay comes before the request, so even the first probe starts one
                        // second after the window loads.
                        Thread.Sleep(1000);
                        try
                        {
                            var request = (HttpWebRequest)WebRequest.Create($"{MainWindow.webUIAddress}WebSiteStatus");
                            request.UserAgent = MainWindow.userAgent;
                            using (var response = request.GetResponse())
                            {
                                isConnected = true;
                            }
                        }
                        catch (WebException ex)
                        {
                            if ((ex.Response != null) && (ex.Response is HttpWebResponse) && ((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.Unauthorized)
                            {
                                isConnected = true;
                                isRedirected = true;
                            }
                            // Disposing the error response releases its connection before the next
                            // probe.
                            ex.Response?.Dispose();
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // Start web browser
                    Process.Start($"{MainWindow.webUIAddress}Home");

                    if (!isRedirected)
                    {
                        try
                        {
                            // The World SID gives every user full control of the event, so
                            // processes under other accounts can open and signal it.
                            SecurityIdentifier everyOne = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                            var accessRule = new EventWaitHandleAccessRule(everyOne, EventWaitHandleRights.FullControl, AccessControlType.Allow);

                            var eventSecurity = new EventWaitHandleSecurity();
                            eventSecurity.AddAccessRule(accessRule);

                            bool created;
                            // This opens the event if it already exists, or else creates it
                            // unsignaled; with auto reset, one Set releases this wait and resets
                            // the event.
                            using (var progressEvent = new EventWaitHandle(false, EventResetMode.AutoReset, MainWindow.uiEventName, out created, eventSecurity))
                            {
                                // The wait result is ignored: a signal and a 30 second timeout
                                // both lead to closing.
                                progressEvent.WaitOne(TimeSpan.FromSeconds(30));
                            }
                        }
                        catch(Exception)
                        {
                        }
                    }

                    // Close has to run on the UI thread, so it is marshalled through the
                    // Dispatcher.
                    this.Dispatcher.Invoke(() =>
                    {
                       this.Close();
                    });
                });
                // As a background thread it does not keep the process alive if the window is
                // closed first, for example by a right click.
                checkThread.IsBackground = true;
                checkThread.Start();
            };
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void Window_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
    }
}
