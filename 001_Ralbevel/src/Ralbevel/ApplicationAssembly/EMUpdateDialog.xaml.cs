/*
 * Shows an update dialog: it compares the installed version with the one the registration service
 * reports, downloads the installer when asked, starts it and exits the application, and can also
 * list up to three news items. The constructor works out the installed version and checks the
 * network once. The Loaded handler then fetches the update XML, unless a version and URL were
 * passed in, and hands it to XMLParseUpdateXML, which sets the status text and buttons. Update Now
 * downloads to a temp path that Loaded sets, so Loaded must run first. The completion handler
 * starts that file and shuts down either a WPF or a Windows Forms host, depending on whether
 * windowInteropHelper exists.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

using Ralbevel;
using Ralbevel.ApplicationUtils;
using Ralbevel.Localization;
using Ralbevel.Registration.RegSys;
using Ralbevel.Registration.RegSys4;

using SyreFen.Dialogs;
using SyreFen.ViewModels;
using static Ralbevel.ApplicationAssembly.EMApplicationAssembly;
using Ralbevel.ThemeUtils;

namespace Ralbevel.ApplicationAssembly
{
    public partial class EMUpdateDialog : Window
    {
        #region Private Values

        /// <summary>
        /// Only the IntPtr constructor creates this. A null value means the dialog has a WPF owner,
        /// and every error dialog and the final shutdown branch on that.
        /// </summary>
        private System.Windows.Interop.WindowInteropHelper windowInteropHelper = null;
        /// <summary>
        /// Chooses which registration backend supplies the update and news XML: RegSys4 for the two
        /// version 4 models, otherwise RegSys4 with RegSys as fallback.
        /// </summary>
        private EMREGSYSMODEL regSysModel;
        /// <summary>
        /// Created and wired in Loaded, but never started in the code shown. The cancel paths still
        /// check IsBusy before acting.
        /// </summary>
        private BackgroundWorker backgroundWorker;
        /// <summary>
        /// Either passed in by a constructor or overwritten from the update XML. It is compared
        /// against the installed version in IsNewVersion.
        /// </summary>
        private string sAvailableVersion;
        private string sUpdateUrl;
        private string sRemoteChangeLogUrl;
        private string sLocalChangeLogUrl;
        /// <summary>
        /// Raw update XML from the registration service. It stays null when the network check
        /// failed or a version and URL were supplied, and in that case XMLParseUpdateXML keeps the
        /// values passed to the constructor.
        /// </summary>
        private string sUpdateInfoXml;
        /// <summary>
        /// Full temp-folder path of the downloaded installer. It is set in Loaded and used both as
        /// the download target and as the file that StartNewVersion runs.
        /// </summary>
        private string sSetupFile;
        /// <summary>
        /// A new instance is made on each Update Now click. The Closing and cancel handlers only
        /// call CancelAsync while it reports IsBusy.
        /// </summary>
        private UpdateDownloader updateDownloader;
        /// <summary>
        /// These defaults are replaced by the constructor arguments.
        /// </summary>
        private int iDemoDays = 2;
        private int iTrialDays = 5;
        /// <summary>
        /// Filled once in the constructor by a DNS lookup and not checked again, so a connection
        /// that appears later is not noticed until the dialog is reopened.
        /// </summary>
        private bool bNetConnAvailable = false;

        #endregion

        #region Constructors

        /// <summary>
        /// For hosts that have only a native window handle. It chains to the Window constructor
        /// with a null owner and null strings, and then stores the strings itself after the interop
        /// helper is in place.
        /// </summary>
        public EMUpdateDialog(IntPtr owner, int demodays, int trialdays, EMREGSYSMODEL emRegSysModel, 
            string sVersion = null, string sUrl = null, string sChangeLogUrl = null) : this((Window)null, demodays, trialdays, emRegSysModel,
                
                null, null, null)
        {
            // Creating the helper here makes windowInteropHelper non-null, which later selects the
            // Windows Forms exit path and the handle-owned message dialogs.
            windowInteropHelper = new System.Windows.Interop.WindowInteropHelper(this);
            // Sets the native owner handle, so the dialog stays above the host window even though
            // it has no WPF owner.
            windowInteropHelper.Owner = owner;
            sAvailableVersion = sVersion;
            sUpdateUrl = sUrl;
            sRemoteChangeLogUrl = sChangeLogUrl;
        }


        public EMUpdateDialog(Window owner, int demodays, int trialdays, EMREGSYSMODEL emRegSysModel,
            string sVersion = null, string sUrl = null, string sChangeLogUrl = null)
        {
            InitializeComponent();
            // Pulls the application's theme resources into this window so it matches the host's
            // look.
            this.Resources.MergeThemeFromApplication();

            regSysModel = emRegSysModel;

            this.Owner = owner;
            sAvailableVersion = sVersion;
            sUpdateUrl = sUrl;
            sRemoteChangeLogUrl = sChangeLogUrl;

            iDemoDays = demodays;

            iTrialDays = trialdays;

            ucHeader.txtHeaderInformation.Text = TranslationManager.Instance.GetString("Update.Main.HeaderMessage");

            string sProductVersion = null;

            // The version setting in this config file is read again in XMLParseUpdateXML, and that
            // read alone decides whether an update is offered.
            string configFilePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EMApplicationAssembly.dll.config");

            try
            {
                XmlDocument config = new XmlDocument();
                config.Load(configFilePath);

                // SelectSingleNode returns null when the setting is missing. The resulting
                // NullReferenceException, like a missing or malformed file, ends in the catch and
                // leaves the version null.
                sProductVersion = config.DocumentElement.SelectSingleNode("/configuration/applicationSettings/EMApplicationAssembly.Settings/setting[@name='version']").InnerText;
            }
            catch { sProductVersion = null; }

            // First fallback: a ProductVersion value in the registry, looked up through AppHelper
            // with both the LocalMachine and CurrentUser hives passed in.
            if (string.IsNullOrEmpty(sProductVersion))
            {
                sProductVersion = AppHelper.Instance.GetRegistryString(
                    string.Empty, @"SOFTWARE\Ralbevel.Notes\ProductVersion", null,
                    Microsoft.Win32.Registry.LocalMachine,
                    Microsoft.Win32.Registry.CurrentUser);
            }

            if (string.IsNullOrEmpty(sProductVersion))
            {
                sProductVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
            }

            this.txtProductVersion.Text = sProductVersion;

            // Runs a DNS lookup synchronously while the dialog is being built, so construction can
            // be delayed until the resolver answers or fails.
            bNetConnAvailable = NetConnAvailable();
        }

        #endregion    

        #region Controlevents

        /// <summary>
        /// Resets the visible state, prepares the installer path and worker, then decides where the
        /// update information comes from before XMLParseUpdateXML sets the final button state.
        /// </summary>
        private void EventEMDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // The news area starts hidden. FindNewsInfo shows it again only when news with a title
            // arrives.
            btnMessage.Visibility = Visibility.Collapsed;            

            gridMessages.Visibility = Visibility.Collapsed;

            string tempFile = AppHelper.Instance.ProductTitle + "Setup.exe";

            // For example, a product title of "Notes" gives "NotesSetup.exe" in the user's temp
            // folder. An earlier download with the same name is the target the next download
            // writes to.
            sSetupFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), tempFile);

            backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += new DoWorkEventHandler(this.backgroundWorker_DoWork);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);

            // Both buttons stay hidden until XMLParseUpdateXML finds a newer version with a usable
            // download URL.
            btnUpdateNow.Visibility = Visibility.Hidden;
            btnShowChangeLog.Visibility = Visibility.Hidden;

            // The service is queried only when the network answered and the caller passed neither
            // a version nor a URL. Otherwise the supplied values are evaluated directly.
            if (bNetConnAvailable &&
                sAvailableVersion.IsNullOrWhiteSpace() &&
                sUpdateUrl.IsNullOrWhiteSpace()
                )
            {
                // The version 4 models use only RegSys4, and a RegSys4Exception shows a
                // try-again-later message. The XML then stays null, and the parse falls back to
                // the up-to-date state.
                if (regSysModel == EMREGSYSMODEL.EMRegSysModelVersion4 ||
                    regSysModel == EMREGSYSMODEL.EMRegSysModelVersion45)
                {
                    try
                    {
                        sUpdateInfoXml = RegSys4.Instance.GetUpdateInfoXML();
                    }
                    catch (RegSys4Exception regErr)
                    {
                        Trace.WriteLine(string.Format("E-MAIL <EMUpdateDialog> [Error] --> {0}", regErr.Message), "EMUpdateDialog");

                        EMMessageDialog mdlg = new EMMessageDialog(
                           this,
                           TranslationManager.Instance.Translate("Dialog.Message.PleaseTryAgainLater").ToString(),
                           EMMessageDialogButtons.ButtonOk,
                           EMApplicationAssembly.EMMessageBoxImage.Error);
                        mdlg.ShowDialog();                        
                    }
                }
                else
                {
                    // Other models try RegSys4 first and fall back to the older RegSys service
                    // when it throws or returns only whitespace.
                    try
                    {
                        sUpdateInfoXml = RegSys4.Instance.GetUpdateInfoXML();
                    }
                    catch (Exception ex) { AppHelper.Instance.Tracer.TraceInformation(ex.Message); }

                    if (StringExtensionsClass.IsNullOrWhiteSpace(sUpdateInfoXml))
                    {
                         sUpdateInfoXml = RegSys.Instance.GetUpdateInfoXML();
                    }
                }

                XMLParseUpdateXML();
            }
            else
            {
                XMLParseUpdateXML();
            }

            // News is loaded only with a network connection and when the application view model
            // has its messages area visible. Any exception from the news fetch is traced here and
            // the dialog stays open.
            try
            {
                if (bNetConnAvailable)
                {
                    if (EMApplicationViewModel.Instance.MessagesVisibility == Visibility.Visible)
                    {
                        FindNewsInfo();
                    }
                }                
            }
            catch (Exception exx)
            {
                Trace.WriteLine(String.Format("E-MAIL [Error] --> {0}", exx.Message), "Ralbevel.ApplicationAssembly.EMRegistrationDialog");
            }
        }

        /// <summary>
        /// Stops pending work when the window closes. A cancelled download makes
        /// wc_DownloadFileCompleted return early, so nothing is launched after closing.
        /// </summary>
        private void EventEMDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.backgroundWorker != null && this.backgroundWorker.IsBusy)
            {
                if (this.backgroundWorker.WorkerSupportsCancellation)
                {
                    this.backgroundWorker.CancelAsync();
                }
                else
                {
                    this.backgroundWorker.Dispose();
                }
            }

            if (updateDownloader != null && updateDownloader.IsBusy == true)
            {
                this.updateDownloader.CancelAsync();
            }
        }

        /// <summary>
        /// Lets the user drag the borderless window by its header. It is wired to a mouse-button
        /// event, where DragMove has a pressed button to act on.
        /// </summary>
        private void EventHeader_MouseMove(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        /// <summary>
        /// Also minimizes the WPF owner so the pair stays together. Under the IntPtr constructor
        /// Owner is null and only this window minimizes.
        /// </summary>
        private void btnSystemMinimize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;

            if (this.Owner != null)
            {
                this.Owner.WindowState = WindowState.Minimized;
            }
        }

        private void EventBtnCloseDialog_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Treats a successful DNS resolution of a fixed public host name as proof of connectivity.
        /// Any exception, such as a socket error or timeout, counts as offline.
        /// </summary>
        private bool NetConnAvailable()
        {
            bool retVal;

            try
            {
                Dns.GetHostEntry("google.com");
                retVal = true;
            }
            catch
            {
                retVal = false;
            }

            return retVal;
        }

        #endregion

        #region BackgroundWorker

        void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Turns the update XML into the four URL and version fields, decides whether an update is
        /// offered, and sets the status text, version display and button visibility to match.
        /// </summary>
        private void XMLParseUpdateXML()
        {
            // The fields are cleared only when XML exists, so values passed to a constructor
            // survive when no XML was fetched.
            if (this.sUpdateInfoXml != null)
            {
                this.sAvailableVersion = null;
                this.sUpdateUrl = null;
                this.sRemoteChangeLogUrl = null;
                this.sLocalChangeLogUrl = null;

                try
                {
                    // Expects a root element with an UpdateInfo child. A missing child element
                    // gives an empty string, and unparsable XML is swallowed and leaves all four
                    // fields null.
                    XElement root = XElement.Parse(sUpdateInfoXml);

                    var sUpdateElement = root.XPathSelectElement("UpdateInfo");
                    if (sUpdateElement != null)
                    {
                        this.sAvailableVersion = sUpdateElement.Element("VersionInfo") != null ? sUpdateElement.Element("VersionInfo").Value : "";

                        this.sUpdateUrl = sUpdateElement.Element("FileToDownload") != null ? sUpdateElement.Element("FileToDownload").Value : "";

                        this.sRemoteChangeLogUrl = sUpdateElement.Element("ChangeLogURL") != null ? sUpdateElement.Element("ChangeLogURL").Value : "";

                        this.sLocalChangeLogUrl = sUpdateElement.Element("OfflineChangeLogURL") != null ? sUpdateElement.Element("OfflineChangeLogURL").Value : "";
                    }
                }
                catch { }
            }

            bool bUpdateAvailable = false;

            XmlDocument config = null;
            string sInstalledVersion = null;
            // Only this config value is compared. The registry and entry-assembly fallbacks used
            // for the display in the constructor play no part here, so without the config setting
            // no update is offered.
            string configFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EMApplicationAssembly.dll.config");

            try
            {
                config = new XmlDocument();
                config.Load(configFilePath);

                sInstalledVersion = config.DocumentElement.SelectSingleNode("/configuration/applicationSettings/EMApplicationAssembly.Settings/setting[@name='version']").InnerText;
            }
            catch { sInstalledVersion = null; }


            // Both versions must be present. If either is empty, bUpdateAvailable stays false and
            // the up-to-date branch runs.
            if (!string.IsNullOrEmpty(this.sAvailableVersion) && !string.IsNullOrEmpty(sInstalledVersion))
            {
                bUpdateAvailable = this.IsNewVersion(sInstalledVersion, this.sAvailableVersion);
            }

            // An update is offered only when it is newer and the download URL starts with one of
            // two accepted prefixes. Anything else, including a newer version with a missing URL,
            // is shown as up to date.
            if (!string.IsNullOrEmpty(this.sUpdateUrl) && (this.sUpdateUrl.StartsWith("http") || this.sUpdateUrl.StartsWith("es_s")) && bUpdateAvailable)
            {
                this.txtUpdateStatus.Text = TranslationManager.Instance.GetString("Action.MainNewVersion");

                this.btnUpdateNow.Visibility = Visibility.Visible;
                this.btnShowChangeLog.Visibility = Visibility.Visible;

                if (!string.IsNullOrEmpty(this.sAvailableVersion))
                {
                    txtAvailableVersion.Text = this.sAvailableVersion;
                }
            }
            else
            {
                this.txtUpdateStatus.Text = TranslationManager.Instance.GetString("Action.MainAppIsUpToDate");

                this.btnUpdateNow.Visibility = Visibility.Hidden;
                this.btnShowChangeLog.Visibility = Visibility.Hidden;

                // With no update, the available-version field repeats the installed version shown
                // in txtProductVersion.
                txtAvailableVersion.Text = this.txtProductVersion.Text;
            }

            // This final check overrides the change-log button set above. The button appears
            // whenever the remote change-log URL is a valid URL, even when no update is offered,
            // and is collapsed otherwise.
            if (!this.sRemoteChangeLogUrl.IsNullOrWhiteSpace() && StringExtensionsClass.IsValidUrl(this.sRemoteChangeLogUrl))
            {
                btnShowChangeLog.Visibility = Visibility.Visible;
            }
            else
            {
                btnShowChangeLog.Visibility = Visibility.Collapsed;
            }
        }

        private bool IsNewVersion(string installedVersion, string availableVersion)
        {
            bool bRetVal = false;

            if (installedVersion == null || availableVersion == null)
            {
                return false;
            }

            // Missing parts stay 0, so "2.1" compares like 2.1.0.0.
            int maj = 0, min = 0, build = 0, re = 0;

            // Parse our install version into its component parts.
            this.VersionStringParser(installedVersion, out maj, out min, out build, out re);

            int maj2 = 0, min2 = 0, build2 = 0, re2 = 0;

            // Parse our available version number into its component parts.
            this.VersionStringParser(availableVersion, out maj2, out min2, out build2, out re2);

            // Compare each of the values one at a time.
            if (maj < maj2)
            {
                bRetVal = true;
            }
            else if (maj == maj2)
            {
                // if the first value was identical, check
                // the minor version
                if (min < min2)
                {
                    bRetVal = true;
                }
                else if (min == min2)
                {
                    // Again, if the minor was indentical, check
                    // the build version.
                    if (build < build2)
                    {
                        bRetVal = true;
                    }
                    else if (build == build2)
                    {
                        // If the build is still the same, check
                        // the revision.
                        if (re < re2)
                        {
                            bRetVal = true;
                        }
                    }
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Splits on '.' or ',' into up to four integers. Characters after a fourth separator fall
        /// into no component and are ignored. Only digits are expected between separators, because
        /// Convert.ToInt32 throws FormatException on others.
        /// </summary>
        private void VersionStringParser(string fullVersion, out int maj, out int min,
                                                    out int build, out int re)
        {
            maj = 0;
            min = 0;
            build = 0;
            re = 0;

            // The 1-based index of the component being filled. Each separator moves it on by one.
            int iDigit = 1;
            int i = 0;

            string versionPart = null;

            // Trace for "2.10.3": '2' makes maj 2, '.' moves to min, '1' then '0' build up "10" so
            // min is 10, '.' moves on, and '3' sets build to 3. re stays 0.
            for (int j = 0; j < fullVersion.Length; j++)
            {
                // If we aren't on a break character, add the character
                // to our current buffer string, then convert that string
                // into an integer, and assign it to the proper version
                // component.
                if (fullVersion[j] != ',' && fullVersion[j] != '.')
                {
                    if (iDigit == 1)
                    {
                        // The running text is re-parsed after every digit, so the component always
                        // holds the value of all digits read so far.
                        versionPart += fullVersion[j].ToString();
                        maj = Convert.ToInt32(versionPart, 10);
                    }

                    if (iDigit == 2)
                    {
                        versionPart += fullVersion[j].ToString();
                        min = Convert.ToInt32(versionPart, 10);
                    }

                    if (iDigit == 3)
                    {
                        versionPart += fullVersion[j].ToString();
                        build = Convert.ToInt32(versionPart, 10);
                    }

                    if (iDigit == 4)
                    {
                        versionPart += fullVersion[j].ToString();
                        re = Convert.ToInt32(versionPart, 10);
                    }
                    i++;
                }
                else
                {
                    // The break character was found, so we assume
                    // the previous string is valid.  Increment our
                    // digit counter, reset the running integer index
                    // and start a new string.
                    iDigit++;
                    i = 0;
                    // Starting the text over for the next component. Two separators in a row skip
                    // a component and leave it 0.
                    versionPart = null;
                }
            }
        }

        /// <summary>
        /// Runs the downloaded installer from the temp path. A failure to start it is caught and
        /// ignored, and the caller still goes on to exit the application.
        /// </summary>
        private void StartNewVersion()
        {
            Process p = new Process();

            p.StartInfo.FileName = this.sSetupFile;

            try
            {
                p.Start();
            }
            catch { }
        }

        /// <summary>
        /// Switches the UI to progress mode, builds the download URI and starts an asynchronous
        /// download into sSetupFile. Completion and progress arrive through the two wc_ handlers.
        /// </summary>
        private void EventbtnUpdateNow_Click(object sender, RoutedEventArgs e)
        {
            this.progressUpdate.Value = 0;

            this.gridProgress.Visibility = Visibility.Visible;
            btnUpdateNow.Visibility = Visibility.Hidden;
            btnCancelUpdate.Visibility = Visibility.Visible;

            Uri sRemoteUri = null;

            try
            {
                // Throws for a null or relative URL. The catch below reports the failure and
                // returns before any download begins.
                sRemoteUri = new Uri(this.sUpdateUrl);
                // The installer is fetched over TLS only; a plain http address is asked for as https.
                if (sRemoteUri.Scheme == Uri.UriSchemeHttp) sRemoteUri = new UriBuilder(sRemoteUri) { Scheme = Uri.UriSchemeHttps, Port = -1 }.Uri;
                this.updateDownloader = new UpdateDownloader();
            }
            catch
            {
                // The error dialog is owned by the WPF owner, or by the native handle when the
                // IntPtr constructor was used.
                if (windowInteropHelper == null)
                {
                    EMMessageDialog dialog = new EMMessageDialog(
                      this.Owner,
                      TranslationManager.Instance.Translate("DownloadFailed").ToString(),
                      EMMessageDialogButtons.ButtonOk,
                      EMApplicationAssembly.EMMessageBoxImage.Error);
                    dialog.ShowDialog();
                }
                else
                {
                    EMMessageDialog dialog = new EMMessageDialog(
                      windowInteropHelper.Owner,
                      TranslationManager.Instance.Translate("DownloadFailed").ToString(),
                      EMMessageDialogButtons.ButtonOk,
                      EMApplicationAssembly.EMMessageBoxImage.Error);
                    dialog.ShowDialog();
                }

                return;
            }

            // Handlers are attached before the download starts so the first progress and
            // completion events are not missed.
            this.updateDownloader.DownloadProgressChanged += new DownloadProgressChangedEventHandler(wc_DownloadProgressChanged);
            this.updateDownloader.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(wc_DownloadFileCompleted);
            try
            {
                this.updateDownloader.DownloadFileAsync(sRemoteUri, sSetupFile);
            }
            catch
            {
                if (windowInteropHelper == null)
                {
                    EMMessageDialog dialog = new EMMessageDialog(
                     this.Owner,
                     TranslationManager.Instance.Translate("DownloadFailed").ToString(),
                     EMMessageDialogButtons.ButtonOk,
                     EMApplicationAssembly.EMMessageBoxImage.Error);
                    dialog.ShowDialog();
                }
                else
                {
                    EMMessageDialog dialog = new EMMessageDialog(
                      windowInteropHelper.Owner,
                       TranslationManager.Instance.Translate("DownloadFailed").ToString(),
                      EMMessageDialogButtons.ButtonOk,
                      EMApplicationAssembly.EMMessageBoxImage.Error);
                    dialog.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Restores the idle buttons and cancels a running download. The completion handler then
        /// sees Cancelled and returns without launching anything.
        /// </summary>
        private void EventbtnCancelUpdate_Click(object sender, RoutedEventArgs e)
        {
            this.gridProgress.Visibility = Visibility.Hidden;
            btnUpdateNow.Visibility = Visibility.Visible;
            btnCancelUpdate.Visibility = Visibility.Hidden;

            if (this.backgroundWorker != null && this.backgroundWorker.IsBusy)
            {
                if (this.backgroundWorker.WorkerSupportsCancellation)
                {
                    this.backgroundWorker.CancelAsync();
                }
                else
                {
                    this.backgroundWorker.Dispose();
                }
            }

            if (updateDownloader != null && updateDownloader.IsBusy == true)
            {
                this.updateDownloader.CancelAsync();
            }
        }

        /// <summary>
        /// Passes the remote change-log URL to Process.Start, so whatever program is registered for
        /// that address opens it.
        /// </summary>
        private void EventbtnShowUpdateInfo_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.sRemoteChangeLogUrl))
            {
                Process.Start(this.sRemoteChangeLogUrl);
            }
        }

        private void btnCloseUpdate_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Download events may arrive off the UI thread. In that case the method queues itself on
        /// the dispatcher with the same arguments, and it touches the progress bar only on the UI
        /// thread.
        /// </summary>
        private void wc_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if (this.CheckAccess() == true)
            {
                progressUpdate.Minimum = 0;
                // The maximum is reset on every event from the reported total, so the bar tracks
                // the byte count directly.
                progressUpdate.Maximum = e.TotalBytesToReceive;
                progressUpdate.Value = e.BytesReceived;
            }
            else
            {
                this.Dispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.Normal,
                    new DownloadProgressChangedEventHandler(wc_DownloadProgressChanged),
                    sender, e);
            }
        }

        /// <summary>
        /// Ends the download: a cancel does nothing, an error shows a message and restores the idle
        /// buttons, and success starts the installer and shuts down the host.
        /// </summary>
        private void wc_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {

            if (e.Cancelled == true)
            {
                return;
            }

            if (e.Error != null)
            {
                // The two branches differ only in the owner of the message dialog: the WPF owner
                // here, the native handle below.
                if (this.windowInteropHelper == null)
                {
                    EMMessageDialog mdlg = new EMMessageDialog(
                             this.Owner,
                             TranslationManager.Instance.Translate("DownloadFailed").ToString(),
                             EMMessageDialogButtons.ButtonOk,
                             EMApplicationAssembly.EMMessageBoxImage.Error);

                    mdlg.ShowDialog();

                    this.gridProgress.Visibility = Visibility.Hidden;
                    btnUpdateNow.Visibility = Visibility.Visible;
                    btnCancelUpdate.Visibility = Visibility.Hidden;

                    if (this.backgroundWorker != null && this.backgroundWorker.IsBusy)
                    {
                        if (this.backgroundWorker.WorkerSupportsCancellation)
                        {
                            this.backgroundWorker.CancelAsync();
                        }
                        else
                        {
                            this.backgroundWorker.Dispose();
                        }
                    }

                    if (updateDownloader != null && updateDownloader.IsBusy == true)
                    {
                        this.updateDownloader.CancelAsync();
                    }
                }
                else
                {
                    EMMessageDialog dialog = new EMMessageDialog(
                          this.windowInteropHelper.Owner,
                          TranslationManager.Instance.Translate("DownloadFailed").ToString(),
                          EMMessageDialogButtons.ButtonOk,
                          EMApplicationAssembly.EMMessageBoxImage.Error);
                    dialog.ShowDialog();

                    this.gridProgress.Visibility = Visibility.Hidden;
                    btnUpdateNow.Visibility = Visibility.Visible;
                    btnCancelUpdate.Visibility = Visibility.Hidden;

                    if (this.backgroundWorker != null && this.backgroundWorker.IsBusy)
                    {
                        if (this.backgroundWorker.WorkerSupportsCancellation)
                        {
                            this.backgroundWorker.CancelAsync();
                        }
                        else
                        {
                            this.backgroundWorker.Dispose();
                        }
                    }

                    if (updateDownloader != null && updateDownloader.IsBusy == true)
                    {
                        this.updateDownloader.CancelAsync();
                    }

                }

                return;
            }

           // The installer is started before shutdown so it can run after this process exits.
           StartNewVersion();

            // A WPF-hosted dialog stops the WPF application. A dialog created from a native handle
            // asks the Windows Forms message loop to exit instead.
            if (windowInteropHelper == null)
            {
                Application.Current.Shutdown();
            }
            else
            {
                System.Windows.Forms.Application.Exit();

            }

            this.Close();
        }

        /// <summary>
        /// Shows the news area, fetches news XML from the backend that matches regSysModel, hides
        /// the area again when there is no title, and fills up to three title and link slots.
        /// </summary>
        private void FindNewsInfo()
        {
            btnMessage.Visibility = Visibility.Visible;

            gridMessages.Visibility = Visibility.Visible;

            string sNews = null;

            if (regSysModel == EMREGSYSMODEL.EMRegSysModelVersion4 ||
                    regSysModel == EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                try
                {
                    sNews = RegSys4.Instance.GetNewsXML();
                }
                catch (RegSys4Exception regErr)
                {
                    Trace.WriteLine(String.Format("E-MAIL [Error] --> {0}", regErr.Message), "Ralbevel.ApplicationAssembly.EMUpdateDialog");

                    EMMessageDialog mdlg = new EMMessageDialog(
                     this,
                     TranslationManager.Instance.Translate("Dialog.Message.PleaseTryAgainLater").ToString(),
                     EMMessageDialogButtons.ButtonOk,
                     EMApplicationAssembly.EMMessageBoxImage.Error);
                    mdlg.ShowDialog();
                }

            }
            else
            {
                // Unlike the RegSys4 branch, this call has no catch of its own. Its exceptions end
                // in the catch of the Loaded handler, which leaves the news area visible.
                sNews = RegSys.Instance.GetNewsXML();


            }


            
            // XML without a NewsTitle element counts as no news, but it is still parsed below.
            if (StringExtensionsClass.IsNullOrWhiteSpace(sNews) || !sNews.Contains("<NewsTitle>"))
            {
                btnMessage.Visibility = Visibility.Collapsed;
                gridMessages.Visibility = Visibility.Collapsed;
            }

            if (sNews != null)
            {
                XmlTextReader xReader = new System.Xml.XmlTextReader(new StringReader(sNews));
                // With no resolver, the reader does not fetch external resources referenced by the
                // news XML.
                xReader.XmlResolver = null;

                int i = 0;
                string sNewsTitle = null, sNewsUrl = null;

                while (xReader.Read())
                {

                    if (xReader.NodeType == XmlNodeType.Element)
                    {
                        if (xReader.Name == "NewsBlock")
                        {
                            // Counts NewsBlock elements so later title and URL reads go to the
                            // matching slot. Blocks after the third raise the count past 3 and are
                            // not shown.
                            i++;
                        }
                    }

                    if (xReader.NodeType == XmlNodeType.Element && xReader.Name == "NewsTitle")
                    {
                        // ReadElementContentAsString moves the reader past the element, so the
                        // slot assignment below runs with the value just read.
                        sNewsTitle = xReader.ReadElementContentAsString();
                    }

                    if (xReader.NodeType == XmlNodeType.Element && xReader.Name == "NewsUrl")
                    {
                        sNewsUrl = xReader.ReadElementContentAsString();
                    }

                    // The current slot is rewritten after every node. For example, when the first
                    // block's title is read with i = 1, txtNews1 shows it at once, and the URL
                    // updates btnNews1.Tag when it arrives.
                    if (i == 1)
                    {
                        this.txtNews1.Text = sNewsTitle;
                        this.btnNews1.Tag = sNewsUrl;
                    }

                    if (i == 2)
                    {
                        this.txtNews2.Text = sNewsTitle;
                        this.btnNews2.Tag = sNewsUrl;
                    }

                    if (i == 3)
                    {
                        this.txtNews3.Text = sNewsTitle;
                        this.btnNews3.Tag = sNewsUrl;
                    }
                }

                xReader.Close();
            }
            else
            {
                btnMessage.Visibility = Visibility.Collapsed;

                gridMessages.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The Tag holds the URL that FindNewsInfo stored for this slot. An empty or unset Tag
        /// makes the click do nothing.
        /// </summary>
        private void btnNews1_Click(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty((String)btnNews1.Tag))
            {
                return;
            }

            // Hands the news URL to Process.Start, the same way as the change-log button.
            Process.Start((String)btnNews1.Tag);
        }

        /// <summary>
        /// Same as the first news button, for the second slot.
        /// </summary>
        private void btnNews2_Click(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty((String)btnNews2.Tag))
            {
                return;
            }

            Process.Start((String)btnNews2.Tag);
        }

        /// <summary>
        /// Same as the first news button, for the third slot.
        /// </summary>
        private void btnNews3_Click(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty((String)btnNews3.Tag))
            {
                return;
            }

            Process.Start((String)btnNews3.Tag);
        }

        #endregion
    }
}
