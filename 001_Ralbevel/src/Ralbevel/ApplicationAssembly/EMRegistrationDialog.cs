/*
 * Drives a WPF license registration window that shows the current license state, offers trial,
 * demo and purchase actions, and accepts a five-part serial key. On load, GetVolumeLicenses reads
 * link settings from the registry to decide which acquire buttons appear, and
 * RefreshRegistrationDialog then adjusts those buttons and the status texts from the state of the
 * active registration system: RegSys4 for the Version4 and Version45 models, RegSys otherwise.
 * Keys that arrive through the constructor, a paste, the clipboard button or the email dialog are
 * checked with the same regular expression, length and part count before they fill the five key
 * boxes. btnCheckKey_Click registers the assembled key, shows the outcome in the key info panel
 * and refreshes the dialog, while a second page hosts the license overview view. Most message
 * boxes are owned by the WPF owner, or by this window's own handle when the window was created
 * with a native owner handle.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Interop;
using System.Windows;
using System.Windows.Controls;
using SyreFen.Dialogs;
using System.Windows.Controls.Primitives;

namespace Ralbevel.ApplicationAssembly
{
    /// <summary>
    /// Interaction logic for EMRegistrationDialog.xaml
    /// </summary>
    public partial class EMRegistrationDialog : System.Windows.Window
    {
        /// <summary>
        /// Non-null only when the IntPtr constructor ran. Handlers test it to choose between the
        /// WPF Owner and native handles when they parent message boxes and the email dialog.
        /// </summary>
        private System.Windows.Interop.WindowInteropHelper modalDialog = null;
        /// <summary>
        /// Result of the DNS lookup made once in the constructor. Window_Loaded loads news only
        /// when it is true, while the free and demo handlers repeat the lookup at click time.
        /// </summary>
        private bool isTrackingServerReachable = false;

        private int DEMODAYS = 2;
        private int TRIALDAYS = 5;

        enum LicenseOption { BUYTRIAL, BUYDEMO, BUYFULL };
        /// <summary>
        /// Starts as -1, which is no enum member and means that no purchase option is chosen.
        /// GetVolumeLicenses overwrites it from the configured links, and if no link is found it
        /// keeps -1 and only the enter-key button stays visible.
        /// </summary>
        private LicenseOption buyType = (LicenseOption)(-1);

        /// <summary>
        /// Holds the closeAble argument. When it is false, Window_Loaded hides the header button
        /// strip and btnClose_Click sets a DialogResult. When it is true, btnClose_Click does
        /// nothing, and btnCloseAddons_Click closes the window directly if
        /// showInitialLicenseOverview is also set.
        /// </summary>
        private bool withoutClose = false;
        private bool showInitialLicenseOverview = false;
        /// <summary>
        /// Extra header text for the license overview page. btnKeyAddons_Click passes it to the
        /// addons view only when it is non-empty.
        /// </summary>
        private string sAdditionalMessage = "";
        /// <summary>
        /// These links are filled from the registry by GetVolumeLicenses and stay null when a value
        /// is absent. The click handlers test them for null, valid URL or valid path before
        /// launching them.
        /// </summary>
        private string buyLink;
        private string trialLink;
        private string demoLink;
        private string webshopLink;
        private string emailsupport;
        private string licensesTrayEmailRequestUrl;

        /// <summary>
        /// The constructor overwrites this default. Every method branches on it: Version4 and
        /// Version45 use the RegSys4 singleton, and any other model uses the legacy RegSys
        /// singleton.
        /// </summary>
        private Ralbevel.ApplicationUtils.EMREGSYSMODEL emRegSysModel = Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion4;

        #region CTOR

        /// <summary>
        /// Builds the dialog for a WPF owner. A non-empty serial is parsed and preloaded into the
        /// key boxes with the key entry panel open and locked. The remaining arguments are stored
        /// for use in Window_Loaded and the page handlers.
        /// </summary>
        public EMRegistrationDialog(System.Windows.Window owner, int demodays, int trialdays, Ralbevel.ApplicationUtils.EMREGSYSMODEL emRegSysModel, string serial = null, bool closeAble = true, bool showInitialLicenseOverview = false, string sAdditionalMessage = "")
        {
            // InitializeComponent must run first, because the theme merge and every control access
            // below need the XAML-created elements and resources.
            this.InitializeComponent();
            Ralbevel.ThemeUtils.ThemeExtensions.MergeThemeFromApplication(this.Resources);
            this.showInitialLicenseOverview = showInitialLicenseOverview;
            this.sAdditionalMessage = sAdditionalMessage;
            this.withoutClose = closeAble;
            Owner = owner;
            this.DEMODAYS = demodays;
            this.TRIALDAYS = trialdays;
            this.emRegSysModel = emRegSysModel;

            // The header starts with the introduction text. The overview page and the page-return
            // handlers later swap it for other texts and back.
            this.ucHeader.txtHeaderInformation.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormIntroduction);

            dockKeyInfo.Visibility = Visibility.Collapsed;
            // A single blocking DNS lookup at construction. A failure simply leaves the flag
            // false, so the news area is never loaded for this window.
            isTrackingServerReachable = IsReachableHostNameLocalLink();

            if (serial != null && serial.Length > 0)
            {
                // Picks five groups of six letters or digits, each followed by any number of
                // dashes, out of the surrounding text. Upper-casing makes lower-case keys compare
                // the same.
                string tempSerial = System.Text.RegularExpressions.Regex.Match(serial, @"([\d\w]{6}-*){5}", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Value.ToUpper();
                // No five-group pattern was found in serial, so the constructor returns here and
                // the boxes stay empty.
                if (string.IsNullOrEmpty(tempSerial))
                    return;

                // Five six-character groups take 30 characters, so a 34-character match holds
                // exactly four dashes. For example, ABC123-DEF456-GHI789-JKL012-MNO345 passes. The
                // same key typed without dashes gives 30, and one with a trailing dash gives 35
                // because the last group's -* takes that dash too, so both are rejected.
                if (tempSerial.Length != 34)
                    return;

                string[] parts = tempSerial.Split('-');

                if (parts.Length != 5)
                    return;

                // With the usual single dashes, each part is one six-character group, copied into
                // the boxes in order.
                txtKey1.Text = parts[0];
                txtKey2.Text = parts[1];
                txtKey3.Text = parts[2];
                txtKey4.Text = parts[3];
                txtKey5.Text = parts[4];
                // Calls the enter-key handler directly with null event args to open the key entry
                // panel. The header is then relabelled, and the boxes and clipboard button are
                // locked so the supplied key goes to checking unchanged.
                btnEnterLicenseKey_Click(btnEnterLicenseKey, null);
                RegisterHeaderText.Text = Ralbevel.Localization.TranslationManager.Instance.Translate(EMApplicationAssembly.ML.AddonActivation).ToString();
                btnCopyFromClipboard.IsEnabled = false;
                txtKey1.IsReadOnly = true;
                txtKey2.IsReadOnly = true;
                txtKey3.IsReadOnly = true;
                txtKey4.IsReadOnly = true;
                txtKey5.IsReadOnly = true;
            }

            // A new overview view model becomes the addons view's data context, and
            // RefreshRegistrationDialog casts it back to read its Licenses count. The addons
            // view's Apply and Close buttons are routed to this window's page handlers.
            this.addonsView.DataContext = new LicenseOverview.LicenseOverviewViewModel();
            this.addonsView.btnApply.Click += new RoutedEventHandler(this.btnApply_Click);
            this.addonsView.btnCloseLicense.Click += new RoutedEventHandler(this.btnCloseAddons_Click);
        }

        /// <summary>
        /// Chains to the WPF constructor with no WPF owner, then attaches the native window handle
        /// as owner through WindowInteropHelper. The resulting non-null modalDialog makes handlers
        /// parent message boxes to this window's handle and the email dialog to the native owner.
        /// </summary>
        public EMRegistrationDialog(IntPtr owner, int demodays, int trialdays, Ralbevel.ApplicationUtils.EMREGSYSMODEL emRegSysModel, string serial = null, bool closeAble = true, bool showInitialLicenseOverview = false, string sAdditionalMessage = "") : this(null, demodays, trialdays, emRegSysModel, serial, closeAble, showInitialLicenseOverview, sAdditionalMessage)
        {
            modalDialog = new WindowInteropHelper(this);
            modalDialog.Owner = owner;
        }

        #endregion CTOR

        /// <summary>
        /// Runs once the window is shown. It hides the news area, sets up the buttons from links
        /// and license state, loads news, may start the free license flow at once, may switch to
        /// the overview page, and finally hooks pasting.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            btnMessage.Visibility = Visibility.Hidden;
            gridMessages.Visibility = Visibility.Hidden;

            // When withoutClose is false, the header buttons are hidden, even though
            // btnClose_Click would act in that case.
            if (!withoutClose)
            {
                this.ucHeader.stackButtons.Visibility = Visibility.Hidden;
            }

            // GetVolumeLicenses must run before RefreshRegistrationDialog. It resets every acquire
            // button and shows some of them from the links, and the refresh then collapses or
            // shows buttons per license state. Swapping the two calls would let the link rules
            // override the state rules.
            GetVolumeLicenses();
            RefreshRegistrationDialog();

            try
            {
                // News are fetched only when the constructor's DNS check succeeded and the
                // application view model shows messages. Any exception here is traced and loading
                // continues.
                if (isTrackingServerReachable && (SyreFen.ViewModels.EMApplicationViewModel.Instance.MessagesVisibility == System.Windows.Visibility.Visible))
                {
                    ShowLicenseNews();
                }
            }
            catch (Exception x)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("EMRegistrationDialog.Window_Loaded Error loading news, exception message '{0}'", x.Message), "Ralbevel.ApplicationAssembly.EMRegistrationDialog");
            }

            {
                // When no HomeLocation value is stored and the free license button is visible
                // (only the BUYTRIAL choice shows it), a RegSys4 model presses that button itself,
                // so the email registration flow opens straight after loading.
                string homeLocationPath = Ralbevel.ApplicationUtils.AppHelper.Instance.GetRegistryString(string.Empty, Ralbevel.ApplicationUtils.AppHelper.RegistryValues.HomeLocation, null);
                if (homeLocationPath == null || homeLocationPath.Length == 0)
                {
                    if (btnGetFreeLicense.IsVisible)
                    {
                        if (emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion4 || emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion45)
                        {
                            if (Ralbevel.Registration.RegSys4.RegSys4.Instance != null)
                            {
                                btnGetFreeLicense_Click(sender, e);
                            }
                        }
                    }
                }
            }
            // The constructor flag opens the window on the license overview page instead of the
            // start page.
            if (showInitialLicenseOverview)
            {
                ShowLicenseOverview();
            }

            // Only the first key box gets the paste hook. Pasting a whole key there spreads it
            // across all five boxes.
            System.Windows.DataObject.AddPastingHandler(txtKey1, new DataObjectPastingEventHandler(TextBoxPasting));
        }

        /// <summary>
        /// Handles a paste into the first key box. The pasted text goes through the same pattern,
        /// length and part checks as the constructor, and if any check fails the paste goes ahead
        /// unchanged.
        /// </summary>
        private void TextBoxPasting(object sender, DataObjectPastingEventArgs e)
        {
            // The text test uses the system clipboard, while the key itself is read from the
            // pasted data object below.
            if (!Clipboard.GetDataObject().GetDataPresent(DataFormats.Text))
                return;

            string tempSerial = System.Text.RegularExpressions.Regex.Match(e.DataObject.GetData(typeof(string)) as string, @"([\d\w]{6}-*){5}", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Value.ToUpper();
            if (string.IsNullOrEmpty(tempSerial))
                return;

            if (tempSerial.Length != 34)
                return;

            string[] parts = tempSerial.Split('-');

            if (parts.Length != 5)
                return;

            txtKey1.Text = parts[0];
            txtKey2.Text = parts[1];
            txtKey3.Text = parts[2];
            txtKey4.Text = parts[3];
            txtKey5.Text = parts[4];
            // Cancelling the paste keeps the raw text, dashes included, from also landing in the
            // first box after all five boxes were filled.
            e.CancelCommand();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove throws when the left mouse button is no longer pressed, so that exception
            // is swallowed and the click has no effect.
            try
            {
                DragMove();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Minimizing also minimizes a WPF owner. A native owner set through the IntPtr constructor
        /// has no WPF Owner here and is left as it is.
        /// </summary>
        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
            if (Owner != null)
            {
                Owner.WindowState = WindowState.Minimized;
            }
        }

        /// <summary>
        /// Closes the dialog through DialogResult, which is true only for a full license. For
        /// RegSys4 models with a live instance the RegSys4 state decides and the method returns.
        /// Without that instance, control falls through to the legacy RegSys state. When
        /// withoutClose is true the click does nothing.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (!withoutClose)
            {
                if (emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion4 || emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion45)
                {
                    if (Ralbevel.Registration.RegSys4.RegSys4.Instance != null)
                    {
                        if (Ralbevel.Registration.RegSys4.RegSys4.Instance.AppState == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.FULL)
                        {
                            this.DialogResult = true;
                        }
                        else
                        {
                            this.DialogResult = false;
                        }
                        return;
                    }

                }

                if (Ralbevel.Registration.RegSys.RegSys.Instance.RegState == Ralbevel.Registration.RegSys.RegSys.RegStates.FULL)
                {
                    this.DialogResult = true;
                }
                else
                {
                    this.DialogResult = false;
                }
            }
        }

        /// <summary>
        /// Tests only whether the host name resolves through DNS, and does not contact any service.
        /// Any exception, such as a resolver failure, yields false. The call blocks the UI thread
        /// while the lookup runs.
        /// </summary>
        private bool IsReachableHostNameLocalLink()
        {
            try
            {
                // test if internethost is reachable for tracking and licensing.
                System.Net.Dns.GetHostEntry("tracker.example");
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Decides which acquire button appears from registry link settings. It resets the button
        /// set, reads the links, picks buyType by precedence, and shows the matching buttons.
        /// RefreshRegistrationDialog, called after it, may still change them.
        /// </summary>
        private void GetVolumeLicenses()
        {
            // Start from a known state: only the enter-key button is visible, so the option chosen
            // below decides which extra buttons appear.
            btnEnterLicenseKey.Visibility = Visibility.Visible;
            btnStartDemoVersion.Visibility = Visibility.Collapsed;
            btnGetDemoLicense.Visibility = Visibility.Collapsed;
            btnBuyFullVersion.Visibility = Visibility.Collapsed;
            btnGetFreeLicense.Visibility = Visibility.Collapsed;
            btnStartFullVersion.Visibility = Visibility.Collapsed;

            // Each link is looked up with the LocalMachine and CurrentUser hives passed in that
            // order, and stays null when no value is found.
            trialLink = Ralbevel.ApplicationUtils.AppHelper.Instance.GetRegistryString(string.Empty, Ralbevel.ApplicationUtils.AppHelper.RegistryValues.TrialLink, null, new Microsoft.Win32.RegistryKey[]
            {
                 Microsoft.Win32.Registry.LocalMachine,  Microsoft.Win32.Registry.CurrentUser,
            });

            demoLink = Ralbevel.ApplicationUtils.AppHelper.Instance.GetRegistryString(string.Empty, Ralbevel.ApplicationUtils.AppHelper.RegistryValues.DemoLink, null, new Microsoft.Win32.RegistryKey[]
            {
                 Microsoft.Win32.Registry.LocalMachine,  Microsoft.Win32.Registry.CurrentUser,
            });

            buyLink = Ralbevel.ApplicationUtils.AppHelper.Instance.GetRegistryString(string.Empty, Ralbevel.ApplicationUtils.AppHelper.RegistryValues.BuyLink, null, new Microsoft.Win32.RegistryKey[]
            {
                 Microsoft.Win32.Registry.LocalMachine,  Microsoft.Win32.Registry.CurrentUser,
            });

            // These extra settings are read only for RegSys4 models with a live instance.
            // webshopLink is read only while the application is not yet started or is
            // preactivated, and its presence later switches key checking to email
            // pre-registration.
            if (emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion4 || emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                if (Ralbevel.Registration.RegSys4.RegSys4.Instance != null)
                {
                    if ((Ralbevel.Registration.RegSys4.RegSys4.Instance.GetApplicationState() == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.FREE_DEMO_NOT_STARTED) ||
                        (Ralbevel.Registration.RegSys4.RegSys4.Instance.GetApplicationState() == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.PREACTIVATED))
                    {
                        webshopLink = Ralbevel.ApplicationUtils.AppHelper.Instance.GetRegistryString(string.Empty, Ralbevel.ApplicationUtils.AppHelper.RegistryValues.WebshopLink, null, new Microsoft.Win32.RegistryKey[]
                         {
                             Microsoft.Win32.Registry.LocalMachine,  Microsoft.Win32.Registry.CurrentUser,
                         });
                    }

                    emailsupport = Ralbevel.ApplicationUtils.AppHelper.Instance.GetRegistryString(string.Empty, Ralbevel.ApplicationUtils.AppHelper.RegistryValues.Email, null, new Microsoft.Win32.RegistryKey[]
                    {
                         Microsoft.Win32.Registry.LocalMachine,  Microsoft.Win32.Registry.CurrentUser,
                    });

                    licensesTrayEmailRequestUrl = Ralbevel.ApplicationUtils.AppHelper.Instance.GetRegistryString(string.Empty, Ralbevel.ApplicationUtils.AppHelper.RegistryValues.EmailRequestUrl, null, new Microsoft.Win32.RegistryKey[]
                   {
                         Microsoft.Win32.Registry.LocalMachine,  Microsoft.Win32.Registry.CurrentUser,
                   });

                    // first try with get volume license link to get links configuration
                    if (licensesTrayEmailRequestUrl == null)
                    {
                        // GetVolumeLicenseKey supplies the request URL only when the registry gave
                        // null. An empty string read from the registry is kept as it is.
                        string emailrequestUrl = GetVolumeLicenseKey();
                        if (emailrequestUrl != null)
                            licensesTrayEmailRequestUrl = emailrequestUrl;
                    }
                }
            }

            // Later assignments win, so the precedence is demo over full over trial. Example: with
            // trialLink and demoLink both set and no request URL, buyType ends as BUYDEMO.
            if (trialLink != null)
                buyType = LicenseOption.BUYTRIAL;

            if (licensesTrayEmailRequestUrl != null)
                buyType = LicenseOption.BUYFULL;

            if (demoLink != null)
                buyType = LicenseOption.BUYDEMO;

            // With a non-empty buyLink, an emailsupport value of exactly "demo", "trial" or "full"
            // overrides the link-based choice. Any other value keeps that choice.
            if (buyLink != null && buyLink.Length > 0)
            {
                if (emailsupport != null && emailsupport == "demo")
                    buyType = LicenseOption.BUYDEMO;
                else if (emailsupport != null && emailsupport == "trial")
                    buyType = LicenseOption.BUYTRIAL;
                else if (emailsupport != null && emailsupport == "full")
                    buyType = LicenseOption.BUYFULL;
            }

            // BUYTRIAL shows only the free license button, BUYFULL only the buy button, and
            // BUYDEMO both the demo and buy buttons. For -1 none of these appear.
            if (buyType == LicenseOption.BUYTRIAL)
            {
                btnGetFreeLicense.Visibility = Visibility.Visible;
                return;
            }
            if (buyType == LicenseOption.BUYFULL)
            {
                btnBuyFullVersion.Visibility = Visibility.Visible;
                return;
            }
            if (buyType == LicenseOption.BUYDEMO)
            {
                btnGetDemoLicense.Visibility = Visibility.Visible;
                btnBuyFullVersion.Visibility = Visibility.Visible;
            }
        }


        /// <summary>
        /// Reads a string value named HomeLocation from a product-specific registry key, trying
        /// LocalMachine first and then CurrentUser. The first string found wins, and null means
        /// neither hive had one.
        /// </summary>
        private string GetVolumeLicenseKey()
        {
            string url = null;

            // Path.Combine joins the segments with backslashes, which gives a relative registry
            // key path under Software and the product title.
            string targetRegistryLocation = System.IO.Path.Combine(@"Software", @"Siemens", @"NX", @"1980");
            targetRegistryLocation = System.IO.Path.Combine(targetRegistryLocation, Ralbevel.ApplicationUtils.AppHelper.Instance.ProductTitle, "_error_");

            foreach (Microsoft.Win32.RegistryKey rk in new Microsoft.Win32.RegistryKey[] { Microsoft.Win32.Registry.LocalMachine, Microsoft.Win32.Registry.CurrentUser })
            {
                try
                {
                    using (Microsoft.Win32.RegistryKey regKeys = rk.OpenSubKey(targetRegistryLocation))
                    {
                        if (regKeys != null)
                        {
                            // GetValueKind throws when the value does not exist. The catch below
                            // traces that and the loop goes on to the next hive.
                            if (regKeys.GetValueKind("HomeLocation") == Microsoft.Win32.RegistryValueKind.String)
                            {
                                url = (string)regKeys.GetValue("HomeLocation");
                                // The break keeps a LocalMachine value from being replaced by a
                                // CurrentUser one.
                                break;
                            }
                        }
                    }
                }
                catch (Exception x)
                {
                    System.Diagnostics.Trace.WriteLine(x.Message, "NXLicenseRequestPluginGUI.ManageNXLicenseTrayDialog.GetVolumeLicenseKey. GetRegistryValue registrykey " + System.IO.Path.Combine(targetRegistryLocation, "HomeLocation"));
                }
            }
            return url;
        }

        /// <summary>
        /// Opens the key entry panel and disables the start area behind it. btnCloseLicense_Click
        /// reverses both changes. The constructor, the email flows and btnApply_Click also call
        /// this method directly.
        /// </summary>
        private void btnEnterLicenseKey_Click(object sender, RoutedEventArgs e)
        {
            borderLicense.Visibility = Visibility.Visible;
            borderStart.IsEnabled = false;
            btnMessage.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Starts the free license flow. For RegSys4 models with a live instance and a valid
        /// buyLink URL, it asks for an email in a separate dialog and preloads the returned serial.
        /// Otherwise it launches trialLink as a URL or as an existing file.
        /// </summary>
        private void btnGetFreeLicense_Click(object sender, RoutedEventArgs e)
        {
            if (emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion4 || emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                if (Ralbevel.Registration.RegSys4.RegSys4.Instance != null && buyLink != null && Ralbevel.ApplicationUtils.StringExtensionsClass.IsValidUrl(buyLink))
                {
                    // The server check blocks only a first start (FREE_DEMO_NOT_STARTED). In other
                    // states the email dialog opens even when the host does not resolve.
                    if (!IsReachableHostNameLocalLink() && Ralbevel.Registration.RegSys4.RegSys4.Instance.GetApplicationState() == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.FREE_DEMO_NOT_STARTED)
                    {
                        if (modalDialog == null)
                        {
                            EMMessageDialog emMessageDialog = new EMMessageDialog(this.Owner, Ralbevel.Localization.TranslationManager.Instance.Translate(EMApplicationAssembly.ML.FormCompanyServerNotAccessible).ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                            emMessageDialog.ShowDialog();
                        }
                        else
                        {
                            EMMessageDialog emMessageDialog = new EMMessageDialog(modalDialog.Handle, Ralbevel.Localization.TranslationManager.Instance.Translate(EMApplicationAssembly.ML.FormCompanyServerNotAccessible).ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                            emMessageDialog.ShowDialog();
                        }
                        return;
                    }

                    EMRegistrationEmailDialog dlg = null;
                    bool? res = null;

                    // show always the email dialog to ask for the volume license key. For new registration emailaddress is mandatory anyway.

                    string sDialogHeading = Ralbevel.Localization.TranslationManager.Instance.GetString("S_FRM_REGSUSERREGISTRATIONHEADING");
                    if (emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion4 || emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion45)
                    {
                        if (Ralbevel.Registration.RegSys4.RegSys4.Instance.GetApplicationState() == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.FREE_DEMO_NOT_STARTED)
                        {
                            sDialogHeading = Ralbevel.Localization.TranslationManager.Instance.GetString(Ralbevel.Registration.RegSys4.RegSys4.ML.S_FRM_USERREGISTRATIONHEADING_UPGRADEFREEDEMOTOCOMMERCIALLICENSE);
                        }
                    }

                    // The chosen heading passes through the application assembly's
                    // CallEmRegSysReflection, and its string form is used as the email dialog
                    // heading.
                    sDialogHeading = EMApplicationAssembly.Instance.CallEmRegSysReflection(sDialogHeading).ToString();

                    // With a native owner, the email dialog is parented to that native handle
                    // instead of this window's handle, which the message boxes use.
                    if (modalDialog == null)
                    {
                        dlg = new EMRegistrationEmailDialog(this.Owner, emRegSysModel, sDialogHeading, false);
                        res = dlg.ShowDialog();
                    }
                    else
                    {
                        dlg = new EMRegistrationEmailDialog(this.modalDialog.Owner, emRegSysModel, sDialogHeading, false);
                        res = dlg.ShowDialog();
                    }

                    // Only a true result counts. A null or false result, meaning the dialog was
                    // cancelled or closed, leaves the key boxes untouched.
                    if (res != null && res != false && res == true)
                    {
                        // The serial returned by the email dialog gets the same pattern, length
                        // and part checks as the constructor. On success the entry panel opens
                        // with the key locked.
                        string serial = dlg.SERIAL;
                        if (serial != null && serial.Length > 0)
                        {
                            string tempSerial = System.Text.RegularExpressions.Regex.Match(serial, @"([\d\w]{6}-*){5}", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Value.ToUpper();
                            if (string.IsNullOrEmpty(tempSerial))
                                return;

                            if (tempSerial.Length != 34)
                                return;

                            string[] parts = tempSerial.Split('-');

                            if (parts.Length != 5)
                                return;

                            txtKey1.Text = parts[0];
                            txtKey2.Text = parts[1];
                            txtKey3.Text = parts[2];
                            txtKey4.Text = parts[3];
                            txtKey5.Text = parts[4];
                            btnEnterLicenseKey_Click(btnEnterLicenseKey, null);
                            RegisterHeaderText.Text = Ralbevel.Localization.TranslationManager.Instance.Translate(EMApplicationAssembly.ML.AddonActivation).ToString();
                            btnCopyFromClipboard.IsEnabled = false;
                            txtKey1.IsReadOnly = true;
                            txtKey2.IsReadOnly = true;
                            txtKey3.IsReadOnly = true;
                            txtKey4.IsReadOnly = true;
                            txtKey5.IsReadOnly = true;
                        }
                    }
                    // The RegSys4 path always returns here, so the trialLink fallback below is
                    // used only by legacy models or when buyLink is missing or not a valid URL.
                    return;
                }
            }

            if (Ralbevel.ApplicationUtils.StringExtensionsClass.IsValidUrl(trialLink))
            {
                System.Diagnostics.Process.Start(trialLink);
                return;
            }
            // A non-URL trialLink is launched only if it is a valid path to an existing file.
            // Otherwise the failure is only traced and no message is shown.
            if (Ralbevel.ApplicationUtils.StringExtensionsClass.IsValidPath(trialLink) && System.IO.File.Exists(trialLink))
            {
                System.Diagnostics.Process.Start(trialLink);
                return;
            }

            System.Diagnostics.Trace.WriteLine(string.Format("EMRegistrationDialog.btnBuyFullVersion_Click. Cannot start process with fileName '{0}'", trialLink), "Ralbevel.ApplicationAssembly.EMRegistrationDialog");
        }

        /// <summary>
        /// Starts the demo license flow. It mirrors btnGetFreeLicense_Click, with two differences:
        /// the reachability check applies in every application state, and the fallback launches
        /// demoLink as a URL, or otherwise trialLink when it is a valid path.
        /// </summary>
        private void btnGetDemoLicense_Click(object sender, RoutedEventArgs e)
        {
            if (emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion4 || emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                if (Ralbevel.Registration.RegSys4.RegSys4.Instance != null && buyLink != null && Ralbevel.ApplicationUtils.StringExtensionsClass.IsValidUrl(buyLink))
                {
                    // The DNS check runs again at click time, so a network that came up after the
                    // dialog opened is noticed.
                    if (!IsReachableHostNameLocalLink())
                    {
                        if (modalDialog == null)
                        {
                            EMMessageDialog emMessageDialog = new EMMessageDialog(this.Owner, Ralbevel.Localization.TranslationManager.Instance.Translate(EMApplicationAssembly.ML.FormCompanyServerNotAccessible).ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                            emMessageDialog.ShowDialog();
                        }
                        else
                        {
                            EMMessageDialog emMessageDialog = new EMMessageDialog(modalDialog.Handle, Ralbevel.Localization.TranslationManager.Instance.Translate(EMApplicationAssembly.ML.FormCompanyServerNotAccessible).ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                            emMessageDialog.ShowDialog();
                        }
                        return;
                    }

                    EMRegistrationEmailDialog dlg = null;

                    bool? res = null;
                    string sDialogHeading = Ralbevel.Localization.TranslationManager.Instance.GetString("S_FRM_REGSUSERREGISTRATIONHEADING");
                    if (emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion4 || emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion45)
                    {
                        if (Ralbevel.Registration.RegSys4.RegSys4.Instance.GetApplicationState() == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.FREE_DEMO_NOT_STARTED)
                        {
                            sDialogHeading = Ralbevel.Localization.TranslationManager.Instance.GetString(Ralbevel.Registration.RegSys4.RegSys4.ML.S_FRM_USERREGISTRATIONHEADING_UPGRADEFREEDEMOTOCOMMERCIALLICENSE);
                        }
                    }

                    sDialogHeading = EMApplicationAssembly.Instance.CallEmRegSysReflection(sDialogHeading).ToString();

                    if (modalDialog == null)
                    {
                        dlg = new EMRegistrationEmailDialog(this.Owner, emRegSysModel, sDialogHeading, false);
                        res = dlg.ShowDialog();
                    }
                    else
                    {
                        dlg = new EMRegistrationEmailDialog(this.modalDialog.Owner, emRegSysModel, sDialogHeading, false);
                        res = dlg.ShowDialog();
                    }

                    if (res != null && res != false && res == true)
                    {
                        string serial = dlg.SERIAL;
                        if (serial != null && serial.Length > 0)
                        {
                            string tempSerial = System.Text.RegularExpressions.Regex.Match(serial, @"([\d\w]{6}-*){5}", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Value.ToUpper();
                            if (string.IsNullOrEmpty(tempSerial))
                                return;

                            if (tempSerial.Length != 34)
                                return;

                            string[] parts = tempSerial.Split('-');

                            if (parts.Length != 5)
                                return;

                            txtKey1.Text = parts[0];
                            txtKey2.Text = parts[1];
                            txtKey3.Text = parts[2];
                            txtKey4.Text = parts[3];
                            txtKey5.Text = parts[4];
                            btnEnterLicenseKey_Click(btnEnterLicenseKey, null);
                            RegisterHeaderText.Text = Ralbevel.Localization.TranslationManager.Instance.Translate(EMApplicationAssembly.ML.AddonActivation).ToString();
                            btnCopyFromClipboard.IsEnabled = false;
                            txtKey1.IsReadOnly = true;
                            txtKey2.IsReadOnly = true;
                            txtKey3.IsReadOnly = true;
                            txtKey4.IsReadOnly = true;
                            txtKey5.IsReadOnly = true;
                        }
                    }
                    return;
                }
            }

            if (Ralbevel.ApplicationUtils.StringExtensionsClass.IsValidUrl(demoLink))
            {
                System.Diagnostics.Process.Start(demoLink);
                return;
            }
            // Unlike the free license fallback, this only checks trialLink for path validity and
            // not for an existing file before launching it.
            if (Ralbevel.ApplicationUtils.StringExtensionsClass.IsValidPath(trialLink))
            {
                System.Diagnostics.Process.Start(trialLink);
                return;
            }

            System.Diagnostics.Trace.WriteLine(string.Format("EMRegistrationDialog.btnGetDemoLicense_Click. Cannot start process with fileName '{0}'", demoLink), "Ralbevel.ApplicationAssembly.EMRegistrationDialog");
        }

        /// <summary>
        /// Opens the license request target. The request URL is launched when valid, and otherwise
        /// trialLink is launched when it is a valid path. If neither applies, the failure is only
        /// traced.
        /// </summary>
        private void btnBuyFullVersion_Click(object sender, RoutedEventArgs e)
        {
            if (Ralbevel.ApplicationUtils.StringExtensionsClass.IsValidUrl(licensesTrayEmailRequestUrl))
            {
                System.Diagnostics.Process.Start(licensesTrayEmailRequestUrl);
                return;
            }
            if (Ralbevel.ApplicationUtils.StringExtensionsClass.IsValidPath(trialLink))
            {
                System.Diagnostics.Process.Start(trialLink);
                return;
            }

            System.Diagnostics.Trace.WriteLine(string.Format("EMRegistrationDialog.btnGetLicense_Click. Cannot start process with fileName '{0}'", licensesTrayEmailRequestUrl), "Ralbevel.ApplicationAssembly.EMRegistrationDialog");
        }

        private void btnStartDemoVersion_Click(object sender, RoutedEventArgs e)
        {
            // use wpf buttons to close with dialog result can also be used with mouse click
            // two ways of showing dialogs. dialog result can only be used when showing dialog with ShowDialog command
            // with normal show the dialog result value would always return false.
            this.DialogResult = true;
        }

        /// <summary>
        /// Setting DialogResult closes a dialog shown with ShowDialog and returns true to the
        /// caller. That is the signal to start the licensed application.
        /// </summary>
        private void btnStartFullVersion_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        /// <summary>
        /// Fills the five key boxes from clipboard text, using the same pattern, length and part
        /// checks as pasting. The boxes are not locked, so the user can still edit the key before
        /// checking.
        /// </summary>
        private void btnCopyFromClipboard_Click(object sender, RoutedEventArgs e)
        {
            if (!Clipboard.GetDataObject().GetDataPresent(DataFormats.Text))
                return;

            string tempSerial = System.Text.RegularExpressions.Regex.Match(Clipboard.GetDataObject().GetData(DataFormats.Text).ToString(), @"([\d\w]{6}-*){5}", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Value.ToUpper();
            if (string.IsNullOrEmpty(tempSerial))
                return;

            if (tempSerial.Length != 34)
                return;

            string[] parts = tempSerial.Split('-');

            if (parts.Length != 5)
                return;

            txtKey1.Text = parts[0];
            txtKey2.Text = parts[1];
            txtKey3.Text = parts[2];
            txtKey4.Text = parts[3];
            txtKey5.Text = parts[4];
        }

        /// <summary>
        /// Sends the email and serial to the webshop as a query string and shows a message box for
        /// the reply. Every branch sets DialogResult to false, which ends a modal dialog, so
        /// callers must treat this as the last step of a check.
        /// </summary>
        private void PreRegisterVolumeLicense(string serial, string email)
        {
            string emailrequestUrl = webshopLink;
            // Values are appended as they are. With webshopLink W, email E and serial S, the
            // request goes to W?email=E&serial=S.
            string concat = "?email=" + email + "&serial=" + serial;
            emailrequestUrl += concat;
            string result = "";
            try
            {
                // The response is read as plain text. Any failure, such as a network or HTTP
                // error, is logged as critical and turned into the _error_ reply handled below.
                var client = new System.Net.WebClient();

                client.Headers.Add(System.Net.HttpRequestHeader.UserAgent, @"CNX Updater");

                Stream stream = client.OpenRead(emailrequestUrl);
                StreamReader reader = new StreamReader(stream);
                result = reader.ReadToEnd();
            }
            catch (Exception x)
            {
                Ralbevel.ApplicationUtils.AppHelper.Instance.Tracer.TraceEvent(System.Diagnostics.TraceEventType.Critical, 0, x.Message);
                result = "_error_";
            }

            // Clears the wait cursor that btnCheckKey_Click set, before any message box appears.
            System.Windows.Input.Mouse.OverrideCursor = null;
            // An _error_ reply shows the server-not-accessible message and a _buildserial_ reply
            // shows the email-already-assigned message. Each message is owned by the WPF owner or,
            // with a native owner, by this window's handle.
            if (result == "_error_")
            {
                if (modalDialog == null)
                {
                    EMMessageDialog emMessageDialog = new EMMessageDialog(this.Owner, Ralbevel.Localization.TranslationManager.Instance.Translate(EMApplicationAssembly.ML.FormUpdateAgentServerNotAccessible).ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                    emMessageDialog.ShowDialog();
                }
                else
                {
                    EMMessageDialog emMessageDialog = new EMMessageDialog(this.modalDialog.Handle, Ralbevel.Localization.TranslationManager.Instance.Translate(EMApplicationAssembly.ML.FormUpdateAgentServerNotAccessible).ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                    emMessageDialog.ShowDialog();
                }
                this.DialogResult = false;
            }
            else if (result == "_buildserial_")
            {
                if (modalDialog == null)
                {
                    EMMessageDialog emMessageDialog = new EMMessageDialog(this.Owner, Ralbevel.Localization.TranslationManager.Instance.Translate(EMApplicationAssembly.ML.FormVolumeLicenseEmailAlreadyAssigned).ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Information);
                    emMessageDialog.ShowDialog();
                }
                else
                {
                    EMMessageDialog emMessageDialog = new EMMessageDialog(this.modalDialog.Handle, Ralbevel.Localization.TranslationManager.Instance.Translate(EMApplicationAssembly.ML.FormVolumeLicenseEmailAlreadyAssigned).ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Information);
                    emMessageDialog.ShowDialog();
                }
                this.DialogResult = false;
            }
            else
            {
                // Any other reply, including a normal one, also ends the dialog with false and
                // shows no message.
                this.DialogResult = false;
            }
        }

        /// <summary>
        /// Checks the entered key against the active registration system and reports the outcome in
        /// the key info panel. A wait cursor is shown while it works. Most paths end in
        /// RefreshRegistrationDialog, which also clears that cursor. The path for an invalid email
        /// returns early after clearing the cursor itself.
        /// </summary>
        private void btnCheckKey_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            // even if removed line ending '-' still fits the regular. build again farther down
            string serial = txtKey1.Text + "-" + txtKey2.Text + "-" + txtKey3.Text + "-" + txtKey4.Text + "-" + txtKey5.Text;
            // The boxes are joined with dashes before matching. Six characters per box then give a
            // 34-character key, while shorter boxes can still match as long as 30 key characters
            // exist across them. An empty match shows the serial format error.
            string tempSerial = System.Text.RegularExpressions.Regex.Match(serial, @"([\d\w]{6}-*){5}", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Value.ToUpper();
            if (string.IsNullOrEmpty(tempSerial))
            {
                this.imgKeyInfo.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Ralbevel.ApplicationAssembly;component/Resources/ExclamationMark.png", UriKind.Relative));
                this.txtKeyInfo.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormRegistrationErrorSerialFormat);
                dockKeyInfo.Visibility = Visibility.Visible;
                System.Windows.Input.Mouse.OverrideCursor = null;
                return;
            }

            // From here the upper-cased match replaces the raw joined text. This is the form
            // passed to both registration systems.
            serial = tempSerial;

            bool bdone = false;
            // The RegSys4 path needs both a Version4 or Version45 model and a live RegSys4
            // instance. Otherwise the legacy RegSys handles the key.
            if ((emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion4 || emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion45)
                && Ralbevel.Registration.RegSys4.RegSys4.Instance != null)
            {
                string re = string.Empty;
                bool bOK = false;

                try
                {
                    // prearrange volume license request
                    if (webshopLink != null && webshopLink.Length > 0)
                    {
                        // With a webshop configured, the email box must hold an address matching
                        // the pattern. Otherwise the error box is shown and the method returns
                        // before registration and before the dialog refresh.
                        if (txtEmailForExistingSerialText.Text == null || txtEmailForExistingSerialText.Text.Length == 0 ||
                            !System.Text.RegularExpressions.Regex.IsMatch(txtEmailForExistingSerialText.Text, @"^[a-zA-Z0-9.!#$%&'*+\/=?^_`{|}~-]+@[a-zA-Z0-9](?:[a-zA-Z0-9-]{0,61}[a-zA-Z0-9])?(?:\.[a-zA-Z0-9](?:[a-zA-Z0-9-]{0,61}[a-zA-Z0-9])?)*$", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                        {
                            System.Windows.Input.Mouse.OverrideCursor = null;
                            if (modalDialog == null)
                            {
                                EMMessageDialog emMessageDialog = new EMMessageDialog(this.Owner, Ralbevel.Localization.TranslationManager.Instance.Translate(EMApplicationAssembly.ML.FormRegistrationErrorEmailAddress).ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                                emMessageDialog.ShowDialog();
                            }
                            else
                            {
                                EMMessageDialog emMessageDialog = new EMMessageDialog(this.modalDialog.Handle, Ralbevel.Localization.TranslationManager.Instance.Translate(EMApplicationAssembly.ML.FormRegistrationErrorEmailAddress).ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                                emMessageDialog.ShowDialog();
                            }
                            return;
                        }

                        // Pre-registration needs a non-empty reply without the _buildserial_
                        // marker before the webshop is contacted. The webshop call ends the dialog
                        // through DialogResult false.
                        re = Ralbevel.Registration.RegSys4.RegSys4.Instance.PreRegisterSerial(serial, txtEmailForExistingSerialText.Text);
                        if (re != null && re.Length > 0 && !re.Contains("_buildserial_"))
                        {
                            PreRegisterVolumeLicense(serial, txtEmailForExistingSerialText.Text.Replace("E-Mail:", ""));
                        }
                    }
                    else
                    {
                        // Without a webshop, the serial is registered directly and no email is
                        // involved.
                        re = Ralbevel.Registration.RegSys4.RegSys4.Instance.RegisterSerial(serial);
                    }

                    // A non-empty reply without _buildserial_ counts as success. re keeps its
                    // string.Empty start value when the call throws.
                    if (re != null && re.Length > 0 && !re.Contains("_buildserial_"))
                    {
                        bOK = true;
                    }
                }
                catch (Ralbevel.Registration.RegSys4.RegSys4Exception ax)
                {
                    // An already-registered serial is still sent to the webshop when one is
                    // configured. That call closes the dialog whatever the reply is.
                    if (ax.Error == Ralbevel.Registration.RegSys4.RegSys4Exception.REGSYS4_ERRORCODES.LICENSE_ALREADY_EXISTS && !string.IsNullOrEmpty(webshopLink))
                    {
                        PreRegisterVolumeLicense(serial, txtEmailForExistingSerialText.Text.Replace("E-Mail:", ""));
                    }

                    // Any RegSys4 error unlocks the boxes and clipboard button, which the
                    // constructor or the email flows may have locked, so the user can correct the
                    // key.
                    btnCopyFromClipboard.IsEnabled = true;
                    txtKey1.IsReadOnly = false;
                    txtKey2.IsReadOnly = false;
                    txtKey3.IsReadOnly = false;
                    txtKey4.IsReadOnly = false;
                    txtKey5.IsReadOnly = false;

                    // For LICENSE_ALREADY_EXISTS, bOK is set while re stays empty, so the success
                    // branch below shows nothing and this in-use message remains. Error codes not
                    // handled here leave bdone false and fall through to the serial format error.
                    if (ax.Error == Ralbevel.Registration.RegSys4.RegSys4Exception.REGSYS4_ERRORCODES.LICENSE_ALREADY_EXISTS)
                    {
                        this.imgKeyInfo.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Ralbevel.ApplicationAssembly;component/Resources/ExclamationMark.png", UriKind.Relative));
                        this.txtKeyInfo.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormRegistrationErrorSerialInUse);
                        dockKeyInfo.Visibility = Visibility.Visible;
                        btnCloseLicenseText.Text = Ralbevel.Localization.TranslationManager.Instance.Translate(EMApplicationAssembly.ML.BtnClose).ToString();
                        bdone = true;
                        bOK = true;
                    }
                    else if (ax.Error == Ralbevel.Registration.RegSys4.RegSys4Exception.REGSYS4_ERRORCODES.NO_INTERNET_CONNECTION)
                    {
                        this.imgKeyInfo.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Ralbevel.ApplicationAssembly;component/Resources/ExclamationMark.png", UriKind.Relative));
                        this.txtKeyInfo.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormRegistrationErrorMissingConnection);
                        dockKeyInfo.Visibility = Visibility.Visible;
                        bdone = true;
                    }
                    else if (ax.Error == Ralbevel.Registration.RegSys4.RegSys4Exception.REGSYS4_ERRORCODES.MAX_REGISTRATIONS_EXCEEDED)
                    {
                        this.imgKeyInfo.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Ralbevel.ApplicationAssembly;component/Resources/ExclamationMark.png", UriKind.Relative));
                        this.txtKeyInfo.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormRegistrationErrorMaximumRegistrationsExceeded);
                        dockKeyInfo.Visibility = Visibility.Visible;
                        bdone = true;
                    }

                }
                // The cursor is cleared before the outcome is shown. The new application state,
                // queried after registration, selects which confirmation appears.
                System.Windows.Input.Mouse.OverrideCursor = null;
                if (bOK)
                {
                    if (re != null && re.Length > 0)
                    {
                        // FULL and SUBSCRIPTION confirm a commercial license and PURE_FEATURE an
                        // addon license. FREE_DEMO_NOT_STARTED shows nothing, and every other
                        // state is reported as a demo license.
                        Ralbevel.Registration.RegSys4.RegSys4.ApplicationState appStateNew = Ralbevel.Registration.RegSys4.RegSys4.Instance.GetApplicationState();
                        if (appStateNew == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.FULL ||
                            appStateNew == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.SUBSCRIPTION)
                        {
                            this.imgKeyInfo.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Ralbevel.ApplicationAssembly;component/Resources/CheckMark.png", UriKind.Relative));
                            this.txtKeyInfo.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormRegistrationCommercialLicense);
                            dockKeyInfo.Visibility = Visibility.Visible;
                            btnCloseLicenseText.Text = Ralbevel.Localization.TranslationManager.Instance.Translate(EMApplicationAssembly.ML.BtnClose).ToString();
                        }
                        else if (appStateNew ==
                            Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.PURE_FEATURE)
                        {
                            this.imgKeyInfo.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Ralbevel.ApplicationAssembly;component/Resources/CheckMark.png", UriKind.Relative));
                            this.txtKeyInfo.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormRegistrationAddonLicense);
                            dockKeyInfo.Visibility = Visibility.Visible;
                            btnCloseLicenseText.Text = Ralbevel.Localization.TranslationManager.Instance.Translate(EMApplicationAssembly.ML.BtnClose).ToString();
                        }
                        else if (appStateNew ==
                            Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.FREE_DEMO_NOT_STARTED)
                        {
                            // nothing to show
                        }
                        else
                        {
                            this.imgKeyInfo.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Ralbevel.ApplicationAssembly;component/Resources/CheckMark.png", UriKind.Relative));
                            this.txtKeyInfo.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormRegistrationDemoLicense);
                            dockKeyInfo.Visibility = Visibility.Visible;
                            btnCloseLicenseText.Text = Ralbevel.Localization.TranslationManager.Instance.Translate(EMApplicationAssembly.ML.BtnClose).ToString();
                        }
                    }
                }
                else if (!bdone)
                {
                    // Reached when registration returned an empty or _buildserial_ reply, or threw
                    // an error code not handled above.
                    this.imgKeyInfo.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Ralbevel.ApplicationAssembly;component/Resources/ExclamationMark.png", UriKind.Relative));
                    this.txtKeyInfo.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormRegistrationErrorSerialFormat);
                    dockKeyInfo.Visibility = Visibility.Visible;
                }
            }
            else
            {
                // The legacy system classifies the key. For DEMOKEY and FULLKEY, the serial is
                // also stored in the registry value named TrackingWSDLUrl before success is shown.
                // The other cases only show a message.
                switch (Ralbevel.Registration.RegSys.RegSys.Instance.registerSerial(serial))
                {
                case Ralbevel.Registration.RegSys.RegSys.KeyType.UNKOWN_BECAUSE_OFFLINE:
                    this.imgKeyInfo.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Ralbevel.ApplicationAssembly;component/Resources/ExclamationMark.png", UriKind.Relative));
                    this.txtKeyInfo.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormRegistrationErrorMissingConnection);
                    dockKeyInfo.Visibility = Visibility.Visible;
                    break;
                case Ralbevel.Registration.RegSys.RegSys.KeyType.DEMOKEY:
                    Ralbevel.ApplicationUtils.AppHelper.Instance.SetRegistryString(null, Ralbevel.ApplicationUtils.AppHelper.RegistryValues.TrackingWSDLUrl, serial);
                    this.imgKeyInfo.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Ralbevel.ApplicationAssembly;component/Resources/CheckMark.png", UriKind.Relative));
                    this.txtKeyInfo.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormRegistrationDemoLicense);
                    dockKeyInfo.Visibility = Visibility.Visible;
                    btnCloseLicenseText.Text = Ralbevel.Localization.TranslationManager.Instance.Translate(EMApplicationAssembly.ML.BtnClose).ToString();
                    break;
                case Ralbevel.Registration.RegSys.RegSys.KeyType.ALREADYDEMO:
                    this.imgKeyInfo.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Ralbevel.ApplicationAssembly;component/Resources/ExclamationMark.png", UriKind.Relative));
                    this.txtKeyInfo.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormRegistrationErrorDemoKeyAlreadyRegistered);
                    dockKeyInfo.Visibility = Visibility.Visible;
                    break;
                case Ralbevel.Registration.RegSys.RegSys.KeyType.FULLKEY:
                    Ralbevel.ApplicationUtils.AppHelper.Instance.SetRegistryString(null, Ralbevel.ApplicationUtils.AppHelper.RegistryValues.TrackingWSDLUrl, serial);
                    this.imgKeyInfo.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Ralbevel.ApplicationAssembly;component/Resources/CheckMark.png", UriKind.Relative));
                    this.txtKeyInfo.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormRegistrationCommercialLicense);
                    dockKeyInfo.Visibility = Visibility.Visible;
                    btnCloseLicenseText.Text = Ralbevel.Localization.TranslationManager.Instance.Translate(EMApplicationAssembly.ML.BtnClose).ToString();
                    break;
                case Ralbevel.Registration.RegSys.RegSys.KeyType.PLUGINKEY:
                    this.imgKeyInfo.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Ralbevel.ApplicationAssembly;component/Resources/CheckMark.png", UriKind.Relative));
                    this.txtKeyInfo.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormRegistrationAddonLicense);
                    dockKeyInfo.Visibility = Visibility.Visible;
                    btnCloseLicenseText.Text = Ralbevel.Localization.TranslationManager.Instance.Translate(EMApplicationAssembly.ML.BtnClose).ToString();
                    break;
                case Ralbevel.Registration.RegSys.RegSys.KeyType.INVALID:
                    this.imgKeyInfo.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Ralbevel.ApplicationAssembly;component/Resources/ExclamationMark.png", UriKind.Relative));
                    this.txtKeyInfo.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormRegistrationErrorSerialFormat);
                    dockKeyInfo.Visibility = Visibility.Visible;
                    break;
                }
            }
            // The refresh brings status texts and buttons in line with the new license state and
            // resets the cursor, which the legacy path never clears itself.
            RefreshRegistrationDialog();
        }

        /// <summary>
        /// Hides the key entry panel and re-enables the start area and message button, reversing
        /// btnEnterLicenseKey_Click.
        /// </summary>
        private void btnCloseLicense_Click(object sender, RoutedEventArgs e)
        {
            borderLicense.Visibility = Visibility.Collapsed;
            borderStart.IsEnabled = true;
            btnMessage.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Public so that callers can redraw the status after outside license changes. It sets the
        /// status texts, the expiry date and button visibility from the active registration system.
        /// It returns early, leaving those parts unchanged, when that system's singleton is null.
        /// </summary>
        public void RefreshRegistrationDialog()
        {
            System.Windows.Input.Mouse.OverrideCursor = null;
            txtLICENSETypeLabel.Visibility = Visibility.Visible;

            if (emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion4 || emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                if (Ralbevel.Registration.RegSys4.RegSys4.Instance == null)
                {
                    return;
                }
            }
            else if (Ralbevel.Registration.RegSys.RegSys.Instance == null)
            {
                return;
            }

            // The date panel is shown only for the serial-with-duration model. For the two RegSys4
            // models this leaves it collapsed, and the state branches below only ever collapse it.
            if (emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelSerialWithDuration)
            {
                panelDate.Visibility = Visibility.Visible;
            }
            else
            {
                panelDate.Visibility = Visibility.Collapsed;
            }

            if (emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion4 || emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                if (Ralbevel.Registration.RegSys4.RegSys4.Instance != null)
                {
                    // The overview button appears only when the overview view model set in the
                    // constructor holds at least one license.
                    if (((LicenseOverview.LicenseOverviewViewModel)addonsView.DataContext).Licenses.Count > 0)
                    {
                        btnEnterAddons.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        btnEnterAddons.Visibility = Visibility.Collapsed;
                    }

                    // The email box is only ever shown here, never hidden, so it stays visible
                    // once a webshop link was seen.
                    if (webshopLink != null && webshopLink.Length > 0)
                    {
                        txtEmailForExistingSerial.Visibility = Visibility.Visible;
                    }

                    // PREACTIVATED is tested outside the state chain below and matches none of its
                    // branches. Only this relabelling applies to it.
                    if (Ralbevel.Registration.RegSys4.RegSys4.Instance.GetApplicationState() == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.PREACTIVATED)
                    {
                        txtLICENSEType.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormPreactivated);
                        txtLICENSETypeLabel.Visibility = Visibility.Collapsed;
                        RegisterHeaderText.Text = Ralbevel.Localization.TranslationManager.Instance.Translate(EMApplicationAssembly.ML.AddonActivation).ToString();
                    }

                    // Each comparison asks RegSys4 for the state again. Branches show or collapse
                    // acquire buttons on top of what GetVolumeLicenses set, and any state without
                    // a branch keeps the link-based buttons.
                    if (Ralbevel.Registration.RegSys4.RegSys4.Instance.GetApplicationState() == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.FREE_DEMO_NOT_STARTED)
                    {
                        txtRegisterStatus.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormUndefined);
                        txtLICENSEType.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormUndefined);
                    }
                    else if (Ralbevel.Registration.RegSys4.RegSys4.Instance.GetApplicationState() == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.FREE_DEMO)
                    {
                        // Remaining days fill the evaluation text, so for example 3 gives the text
                        // formatted with 3. Null shows the undefined text instead.
                        int? demodays = Ralbevel.Registration.RegSys4.RegSys4.Instance.GetRemainingRuntimeDays();
                        if (demodays == null)
                        {
                            txtRegisterStatus.Text = string.Format(Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormUndefined));
                        }
                        else
                        {
                            txtRegisterStatus.Text = string.Format(Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormStatusGenericEvaluationMode), demodays);
                        }
                        txtLICENSEType.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormFreeLicense);
                        DateTime? date = Ralbevel.Registration.RegSys4.RegSys4.Instance.GetLicenseEndDate();
                        if (date != null)
                        {
                            txtKeyExpireDate.Text = date.Value.ToShortDateString();
                        }
                        btnStartDemoVersion.Visibility = Visibility.Visible;
                    }
                    else if (Ralbevel.Registration.RegSys4.RegSys4.Instance.GetApplicationState() == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.FREE_DEMO_EXPIRED)
                    {
                        txtRegisterStatus.Text = string.Format(Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormStatusGenericEvaluationMode), 0);
                        txtLICENSEType.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormFreeLicense);
                    }
                    else if (Ralbevel.Registration.RegSys4.RegSys4.Instance.GetApplicationState() == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.REGISTERED_DEMO)
                    {
                        // The nullable day count is passed straight to string.Format, where null
                        // fills the placeholder with an empty string.
                        txtRegisterStatus.Text = string.Format(Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormStatusDemoMode), Ralbevel.Registration.RegSys4.RegSys4.Instance.GetRemainingRuntimeDays());
                        txtLICENSEType.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormFreeLicense);
                        btnStartDemoVersion.Visibility = Visibility.Visible;
                        btnGetDemoLicense.Visibility = Visibility.Collapsed;
                    }
                    else if (Ralbevel.Registration.RegSys4.RegSys4.Instance.GetApplicationState() == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.REGISTERED_DEMO_EXPIRED)
                    {
                        txtRegisterStatus.Text = string.Format(Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormStatusDemoMode), 0);
                        txtLICENSEType.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormFreeLicense);
                        btnGetFreeLicense.Visibility = Visibility.Collapsed;
                        btnGetDemoLicense.Visibility = Visibility.Collapsed;
                    }
                    else if (Ralbevel.Registration.RegSys4.RegSys4.Instance.GetApplicationState() == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.FREE_TRIAL)
                    {
                        // Free trial states always format the demo text with 0 days, whether
                        // expired or not.
                        txtRegisterStatus.Text = string.Format(Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormStatusDemoMode), 0);
                        txtLICENSEType.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormFreeLicense);
                        btnGetDemoLicense.Visibility = Visibility.Collapsed;
                    }
                    else if (Ralbevel.Registration.RegSys4.RegSys4.Instance.GetApplicationState() == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.FREE_TRIAL_EXPIRED)
                    {
                        txtRegisterStatus.Text = string.Format(Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormStatusDemoMode), 0);
                        txtLICENSEType.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormFreeLicense);
                        btnGetDemoLicense.Visibility = Visibility.Collapsed;
                    }
                    else if (Ralbevel.Registration.RegSys4.RegSys4.Instance.GetApplicationState() == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.FULL_EXPIRED)
                    {
                        // Expired full, press and subscription licenses hide every start and
                        // acquire button except the buy button. The date panel collapses when no
                        // end date is known.
                        txtRegisterStatus.Text = string.Format(Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormStatusMaintenance), 0);
                        txtLICENSEType.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormMaintenanceFullLicense);
                        DateTime? date = Ralbevel.Registration.RegSys4.RegSys4.Instance.GetLicenseEndDate();
                        if (date != null)
                        {
                            txtKeyExpireDate.Text = date.Value.ToShortDateString();
                        }
                        else
                        {
                            panelDate.Visibility = Visibility.Collapsed;
                        }
                        btnStartDemoVersion.Visibility = Visibility.Collapsed;
                        btnGetDemoLicense.Visibility = Visibility.Collapsed;
                        btnGetFreeLicense.Visibility = Visibility.Collapsed;
                        btnStartFullVersion.Visibility = Visibility.Collapsed;
                    }
                    else if (Ralbevel.Registration.RegSys4.RegSys4.Instance.GetApplicationState() == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.PRESS_EXPIRED)
                    {
                        txtRegisterStatus.Text = string.Format(Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormStatusMaintenance), 0);
                        txtLICENSEType.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormMaintenanceFullLicense);
                        DateTime? date = Ralbevel.Registration.RegSys4.RegSys4.Instance.GetLicenseEndDate();
                        if (date != null)
                        {
                            txtKeyExpireDate.Text = date.Value.ToShortDateString();
                        }
                        else
                        {
                            panelDate.Visibility = Visibility.Collapsed;
                        }
                        btnStartDemoVersion.Visibility = Visibility.Collapsed;
                        btnGetDemoLicense.Visibility = Visibility.Collapsed;
                        btnGetFreeLicense.Visibility = Visibility.Collapsed;
                        btnStartFullVersion.Visibility = Visibility.Collapsed;
                    }
                    else if (Ralbevel.Registration.RegSys4.RegSys4.Instance.GetApplicationState() == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.SUBSCRIPTION)
                    {
                        // A known day count goes into the maintenance text. Without one, the full
                        // license label is used as the status.
                        if (Ralbevel.Registration.RegSys4.RegSys4.Instance.GetRemainingRuntimeDays() != null)
                        {
                            txtRegisterStatus.Text = string.Format(Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormStatusMaintenance), Ralbevel.Registration.RegSys4.RegSys4.Instance.GetRemainingRuntimeDays());
                        }
                        else
                        {
                            txtRegisterStatus.Text = string.Format(Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormMaintenanceFullLicense));
                        }
                        txtLICENSEType.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormMaintenanceFullLicense);
                        // Only the subscription state reads the subscription end date. The other
                        // states read the license end date.
                        DateTime? date = Ralbevel.Registration.RegSys4.RegSys4.Instance.GetSubscriptionEndDate();
                        if (date != null)
                        {
                            txtKeyExpireDate.Text = date.Value.ToShortDateString();
                        }
                        else
                        {
                            panelDate.Visibility = Visibility.Collapsed;
                        }
                        btnStartDemoVersion.Visibility = Visibility.Collapsed;
                        btnGetDemoLicense.Visibility = Visibility.Collapsed;
                        btnBuyFullVersion.Visibility = Visibility.Collapsed;
                        btnGetFreeLicense.Visibility = Visibility.Collapsed;
                        // Active subscription, press and full licenses show only the start-full
                        // button among the start and acquire buttons.
                        btnStartFullVersion.Visibility = Visibility.Visible;
                    }
                    else if (Ralbevel.Registration.RegSys4.RegSys4.Instance.GetApplicationState() == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.SUBSCRIPTION_EXPIRED)
                    {
                        txtRegisterStatus.Text = string.Format(Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormStatusMaintenance), 0);
                        txtLICENSEType.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormMaintenanceFullLicense);
                        DateTime? date = Ralbevel.Registration.RegSys4.RegSys4.Instance.GetLicenseEndDate();
                        if (date != null)
                        {
                            txtKeyExpireDate.Text = date.Value.ToShortDateString();
                        }
                        else
                        {
                            panelDate.Visibility = Visibility.Collapsed;
                        }
                        btnStartDemoVersion.Visibility = Visibility.Collapsed;
                        btnGetDemoLicense.Visibility = Visibility.Collapsed;
                        btnGetFreeLicense.Visibility = Visibility.Collapsed;
                        btnStartFullVersion.Visibility = Visibility.Collapsed;
                    }
                    else if (Ralbevel.Registration.RegSys4.RegSys4.Instance.GetApplicationState() == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.PRESS)
                    {
                        if (Ralbevel.Registration.RegSys4.RegSys4.Instance.GetRemainingRuntimeDays() != null)
                        {
                            txtRegisterStatus.Text = string.Format(Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormStatusMaintenance), Ralbevel.Registration.RegSys4.RegSys4.Instance.GetRemainingRuntimeDays());
                        }
                        else
                        {
                            txtRegisterStatus.Text = string.Format(Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormMaintenanceFullLicense));
                        }
                        txtLICENSEType.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormMaintenanceFullLicense);
                        DateTime? date = Ralbevel.Registration.RegSys4.RegSys4.Instance.GetLicenseEndDate();
                        if (date != null)
                        {
                            txtKeyExpireDate.Text = date.Value.ToShortDateString();
                        }
                        else
                        {
                            panelDate.Visibility = Visibility.Collapsed;
                        }
                        btnStartDemoVersion.Visibility = Visibility.Collapsed;
                        btnGetDemoLicense.Visibility = Visibility.Collapsed;
                        btnBuyFullVersion.Visibility = Visibility.Collapsed;
                        btnGetFreeLicense.Visibility = Visibility.Collapsed;
                        btnStartFullVersion.Visibility = Visibility.Visible;
                    }
                    else if (Ralbevel.Registration.RegSys4.RegSys4.Instance.GetApplicationState() == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.FULL)
                    {
                        if (Ralbevel.Registration.RegSys4.RegSys4.Instance.GetRemainingRuntimeDays() != null)
                        {
                            txtRegisterStatus.Text = string.Format(Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormStatusMaintenance), Ralbevel.Registration.RegSys4.RegSys4.Instance.GetRemainingRuntimeDays());
                        }
                        else
                        {
                            txtRegisterStatus.Text = string.Format(Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormMaintenanceFullLicense));
                        }
                        txtLICENSEType.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormMaintenanceFullLicense);
                        DateTime? date = Ralbevel.Registration.RegSys4.RegSys4.Instance.GetLicenseEndDate();
                        if (date != null)
                        {
                            txtKeyExpireDate.Text = date.Value.ToShortDateString();
                        }
                        else
                        {
                            panelDate.Visibility = Visibility.Collapsed;
                        }
                        btnStartDemoVersion.Visibility = Visibility.Collapsed;
                        btnGetDemoLicense.Visibility = Visibility.Collapsed;
                        btnBuyFullVersion.Visibility = Visibility.Collapsed;
                        btnGetFreeLicense.Visibility = Visibility.Collapsed;
                        btnStartFullVersion.Visibility = Visibility.Visible;
                    }
                }
            }
            else
            {
                // Legacy states are tested with independent ifs, and at most one of them matches a
                // given RegState.
                if (Ralbevel.Registration.RegSys.RegSys.Instance.RegState == Ralbevel.Registration.RegSys.RegSys.RegStates.UNREGISTERED)
                {
                    txtRegisterStatus.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormUndefined);
                    txtLICENSEType.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormUndefined);
                }

                if (Ralbevel.Registration.RegSys.RegSys.Instance.RegState == Ralbevel.Registration.RegSys.RegSys.RegStates.FREEDEMO)
                {
                    txtRegisterStatus.Text = string.Format(Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormStatusGenericEvaluationMode), Ralbevel.Registration.RegSys.RegSys.Instance.RemainingDemoDays);
                    txtLICENSEType.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormFreeLicense);
                    btnStartDemoVersion.Visibility = Visibility.Visible;
                }
                if (Ralbevel.Registration.RegSys.RegSys.Instance.RegState == Ralbevel.Registration.RegSys.RegSys.RegStates.FREEDEMO_EXPIRED)
                {
                    txtRegisterStatus.Text = string.Format(Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormStatusGenericEvaluationMode), 0);
                    txtLICENSEType.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormFreeLicense);
                }

                if (Ralbevel.Registration.RegSys.RegSys.Instance.RegState == Ralbevel.Registration.RegSys.RegSys.RegStates.REGISTEREDDEMO)
                {
                    txtRegisterStatus.Text = string.Format(Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormStatusDemoMode), Ralbevel.Registration.RegSys.RegSys.Instance.RemainingDemoDays);
                    txtLICENSEType.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormFreeLicense);
                    btnStartDemoVersion.Visibility = Visibility.Visible;
                    btnGetDemoLicense.Visibility = Visibility.Collapsed;
                }
                if (Ralbevel.Registration.RegSys.RegSys.Instance.RegState == Ralbevel.Registration.RegSys.RegSys.RegStates.REGISTEREDDEMO_EXPIRED)
                {
                    txtRegisterStatus.Text = string.Format(Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormStatusDemoMode), 0);
                    txtLICENSEType.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormFreeLicense);
                    btnGetDemoLicense.Visibility = Visibility.Collapsed;
                }

                if (Ralbevel.Registration.RegSys.RegSys.Instance.RegState == Ralbevel.Registration.RegSys.RegSys.RegStates.FULL)
                {
                    // RemainingUpdateDays is counted forward from now. For example, 30 gives today
                    // plus 30 days as the maintenance date and the expiry text.
                    int days = (Ralbevel.Registration.RegSys.RegSys.Instance.RemainingUpdateDays);
                    DateTime date = DateTime.Now;
                    date = date.AddDays(days);

                    // More than 365 remaining days shows the unlimited maintenance text.
                    // txtKeyExpireDate still gets the computed date.
                    if (days > 365)
                    {
                        txtRegisterStatus.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormStatusMaintenance_Unlimited);
                    }
                    else
                    {
                        txtRegisterStatus.Text = string.Format(Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormStatusMaintenance), date.ToShortDateString());
                    }
                    txtLICENSEType.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormMaintenanceFullLicense);
                    txtKeyExpireDate.Text = date.ToShortDateString();
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                    btnGetDemoLicense.Visibility = Visibility.Collapsed;
                    btnBuyFullVersion.Visibility = Visibility.Collapsed;
                    btnGetFreeLicense.Visibility = Visibility.Collapsed;
                    btnStartFullVersion.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Loads news from the active registration system and fills up to three news buttons. A
        /// RegSys4 error is traced and reported in a modal message box.
        /// </summary>
        private void ShowLicenseNews()
        {
            // The message button and news grid are shown at first. The checks below hide them
            // again when the text contains a news element, or when no XML was obtained.
            btnMessage.Visibility = Visibility.Visible;
            gridMessages.Visibility = Visibility.Visible;

            string newsXml = null;
            if ((emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion4 || emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion45)
                && Ralbevel.Registration.RegSys4.RegSys4.Instance != null)
            {
                try
                {
                    newsXml = Ralbevel.Registration.RegSys4.RegSys4.Instance.GetNewsXML();
                }
                catch (Ralbevel.Registration.RegSys4.RegSys4Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(string.Format("EMRegistrationDialog.ShowLicenseNews Error loading news, exception message '{0}'", ex.Message), "Ralbevel.ApplicationAssembly.EMRegistrationDialog");

                    // This message box is always owned by this window, whichever owner constructor
                    // was used. newsXml stays null afterwards, so the news area is hidden below.
                    EMMessageDialog emMessageBox = new EMMessageDialog(this, Ralbevel.Localization.TranslationManager.Instance.Translate(EMApplicationAssembly.ML.ServerErrorNews).ToString(),
                                               EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                    emMessageBox.ShowDialog();
                }
            }
            else
            {
                newsXml = Ralbevel.Registration.RegSys.RegSys.Instance.GetNewsXML();
            }

            // The text test is a plain substring check for the literal news tag. It runs before
            // any parsing, and malformed XML that contains the tag still hides the area.
            if ((!Ralbevel.ApplicationUtils.StringExtensionsClass.IsNullOrWhiteSpace(newsXml)) && newsXml.Contains("<news>"))
            {
                btnMessage.Visibility = Visibility.Hidden;
                gridMessages.Visibility = Visibility.Hidden;
            }

            if (newsXml != null)
            {
                System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(new StringReader(newsXml));
                // Clearing XmlResolver stops the reader from fetching any external resource that
                // the news text refers to.
                reader.XmlResolver = null;

                int itemCount = 0;
                string newsItemNewsText = null;
                string newsItemLink = null;

                // Parse all elements in the file 
                while (reader.Read())
                {
                    // Each item element raises the slot counter. News and link elements fill the
                    // current text and link, which the slot assignment below copies.
                    if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == "item")
                    {
                        itemCount++;
                    }
                    if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == "news")
                    {
                        // ReadElementContentAsString moves the reader past the whole element, so
                        // the following check in the same pass already sees the next node.
                        newsItemNewsText = reader.ReadElementContentAsString();
                    }
                    if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == "link")
                    {
                        newsItemLink = reader.ReadElementContentAsString();
                    }

                    // The slot is rewritten after every node. For example, when the second item
                    // starts, slot 2 briefly holds the first item's values until its own news and
                    // link are read. Items after the third are ignored.
                    if (itemCount == 1)
                    {
                        txtNews1.Text = newsItemNewsText;
                        btnNews1.Tag = newsItemLink;
                    }
                    else if (itemCount == 2)
                    {
                        txtNews2.Text = newsItemNewsText;
                        btnNews2.Tag = newsItemLink;
                    }
                    else if (itemCount == 3)
                    {
                        txtNews3.Text = newsItemNewsText;
                        btnNews3.Tag = newsItemLink;
                    }
                }
                reader.Close();
            }
            else
            {
                // Without any XML, for example after a RegSys4 error, the news area stays hidden.
                btnMessage.Visibility = Visibility.Hidden;
                gridMessages.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Accepts only absolute http or https URIs, so news links with other schemes or relative
        /// forms are never launched.
        /// </summary>
        private static bool IsWebLink(string link)
        {
            Uri uri;
            return Uri.TryCreate(link, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        private void btnMessageLink_Click(object sender, RoutedEventArgs e)
        {
            // Each news button launches its own Tag, which ShowLicenseNews filled. A null or empty
            // Tag, or a Tag that is not a web link, makes the click do nothing.
            if (string.IsNullOrEmpty((string)btnNews1.Tag) || !IsWebLink((string)btnNews1.Tag))
                return;

            System.Diagnostics.Process.Start((string)btnNews1.Tag);
        }

        private void btnMessageLink2_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty((string)btnNews2.Tag) || !IsWebLink((string)btnNews2.Tag))
                return;

            System.Diagnostics.Process.Start((string)btnNews2.Tag);
        }

        private void btnMessageLink3_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty((string)btnNews3.Tag) || !IsWebLink((string)btnNews3.Tag))
                return;

            System.Diagnostics.Process.Start((string)btnNews3.Tag);
        }

        /// <summary>
        /// Left Ctrl plus V anywhere in the key panel fills the boxes from the clipboard. The right
        /// Ctrl key does not trigger this handler.
        /// </summary>
        private void borderLicense_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) && e.Key == System.Windows.Input.Key.V)
            {
                this.btnCopyFromClipboard_Click(this, new System.Windows.RoutedEventArgs());
            }
        }

        /// <summary>
        /// Moves focus between the five key boxes so that a key can be typed or erased in one go.
        /// Enter in the last box or the email box starts the check.
        /// </summary>
        private void txtKey_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            TextBox txtSender = null;
            TextBox txtTarget = null;

            txtSender = (TextBox)sender;


            if (e.Key == System.Windows.Input.Key.Back)
            {
                if (txtSender == txtKey5)
                {
                    txtTarget = txtKey4;
                }
                else if (txtSender == txtKey4)
                {
                    txtTarget = txtKey3;
                }
                else if (txtSender == txtKey3)
                {
                    txtTarget = txtKey2;
                }
                else if (txtSender == txtKey2)
                {
                    txtTarget = txtKey1;
                }

                // Backspace with the caret at position 0 moves to the end of the previous box. In
                // the first box there is no previous box, so Backspace edits normally.
                if (txtTarget != null && txtSender.SelectionStart == 0)
                {
                    txtTarget.Focus();
                    txtTarget.Select(txtTarget.Text.Length, 0);
                }
            }
            else if (e.Key == System.Windows.Input.Key.Return)
            {
                // Return from txtKey5 or the email box runs btnCheckKey_Click with this key event
                // as its arguments. Return in the other boxes does nothing here.
                if (txtSender == txtKey5 || txtSender == txtEmailForExistingSerialText)
                {
                    btnCheckKey_Click(sender, e);
                }
            }
            else
            {
                // Any other key, including arrows or Tab, pressed while the caret sits at position
                // 6 (after a full group) moves focus to the start of the next box. The last box
                // has no next box.
                if (txtSender == txtKey4)
                {
                    txtTarget = txtKey5;
                }
                else if (txtSender == txtKey3)
                {
                    txtTarget = txtKey4;
                }
                else if (txtSender == txtKey2)
                {
                    txtTarget = txtKey3;
                }
                else if (txtSender == txtKey1)
                {
                    txtTarget = txtKey2;
                }

                if (txtTarget != null && txtSender.SelectionStart == 6)
                {
                    txtTarget.Focus();
                    txtTarget.Select(0, 0);
                }
            }
        }

        /// <summary>
        /// Public entry to the overview page. It reuses the overview button's handler.
        /// </summary>
        public void ShowLicenseOverview()
        {
            btnKeyAddons_Click(this, new System.Windows.RoutedEventArgs());
        }

        /// <summary>
        /// Switches to the overview page by hiding the start area, key button and message button
        /// and showing the addons border. It also sets the overview header and any extra header
        /// message.
        /// </summary>
        private void btnKeyAddons_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            btnMessage.Visibility = Visibility.Collapsed;
            btnKey.Visibility = Visibility.Collapsed;
            borderStart.Visibility = Visibility.Collapsed;
            btnKeyAddons.Visibility = Visibility.Visible;
            borderAddons.Visibility = Visibility.Visible;

            if (!string.IsNullOrEmpty(sAdditionalMessage))
            {
                addonsView.SetAdditionalHeader(sAdditionalMessage);
            }

            this.ucHeader.txtHeaderInformation.Text = Ralbevel.Localization.TranslationManager.Instance.Translate(EMApplicationAssembly.ML.FormLicenseOverview).ToString();

            // When the window opened on this page, the key panel's close button is relabelled to
            // the continue text.
            if (showInitialLicenseOverview)
            {
                btnCloseLicenseText.Text = Ralbevel.Localization.TranslationManager.Instance.GetString(EMApplicationAssembly.ML.BtnContinue);
            }
        }

        /// <summary>
        /// Wired to the addons view's Apply button. It returns to the start page with the
        /// introduction header, then opens key entry so a license can be entered.
        /// </summary>
        private void btnApply_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.ucHeader.txtHeaderInformation.Text = Ralbevel.Localization.TranslationManager.Instance.Translate(EMApplicationAssembly.ML.FormIntroduction).ToString();
            btnMessage.Visibility = Visibility.Visible;
            btnKey.Visibility = Visibility.Visible;
            borderStart.Visibility = Visibility.Visible;
            btnKeyAddons.Visibility = Visibility.Collapsed;
            borderAddons.Visibility = Visibility.Collapsed;

            btnEnterLicenseKey_Click(sender, e);
        }

        private void btnCloseAddons_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // With both flags set, the overview acts as the whole dialog and closes it. A modal
            // caller then gets false from ShowDialog, since no DialogResult was set. Otherwise the
            // start page comes back.
            if (showInitialLicenseOverview && withoutClose)
            {
                this.Close();
            }
            else
            {
                this.ucHeader.txtHeaderInformation.Text = Ralbevel.Localization.TranslationManager.Instance.Translate(EMApplicationAssembly.ML.FormIntroduction).ToString();
                btnMessage.Visibility = Visibility.Visible;
                btnKey.Visibility = Visibility.Visible;
                borderStart.Visibility = Visibility.Visible;
                btnKeyAddons.Visibility = Visibility.Collapsed;
                borderAddons.Visibility = Visibility.Collapsed;
            }
        }
    }
}
