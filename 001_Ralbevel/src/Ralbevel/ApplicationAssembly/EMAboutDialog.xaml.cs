/*
 * Builds the content of a modal About window from several sources, then sizes the window to fit
 * what stays visible. The constructor fills in the product title, a build version, a parser
 * assembly version, a license-type label and an expiry date. The license type comes either from
 * the RegSys4 singleton or from the older RegSys singleton, depending on the registration model
 * passed in. Link buttons whose registry URL is empty are collapsed, and the height is adjusted
 * from that and from the length of the translated about text. The click handlers read the same
 * registry values again and open them with Process.Start.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Xml;
using Microsoft.Win32;

using Ralbevel.Localization;
using Ralbevel.ApplicationUtils;
using Ralbevel.ThemeUtils;
using Ralbevel.Registration.RegSys;
using Ralbevel.Registration.RegSys4;
using Ralbevel.Registration.RegSys4.UI;
using static Ralbevel.ApplicationAssembly.EMApplicationAssembly;

namespace Ralbevel.ApplicationAssembly
{
    /// <summary>
    /// About Box
    /// </summary>
    public partial class EMAboutDialog : Window
    {
        /// <summary>
        /// Kept so the expiry-date logic can check for the serial-with-duration model.
        /// </summary>
        private EMREGSYSMODEL eEMRegSysModel;
        private WindowInteropHelper mHandleOwner;
        private VideoSitesVersion mcVideoSitesVersion;

        /// <summary>
        /// For callers that have only a native window handle. The chained constructor runs first
        /// with a null Window owner, so all the content is built before the native owner is
        /// attached here.
        /// </summary>
        public EMAboutDialog(IntPtr owner, int demodays, int trialdays, EMREGSYSMODEL emRegSysModel, SOLTEVANVERSION eSolteVanVersion)
            : this(null, demodays, trialdays, emRegSysModel, eSolteVanVersion)
        {
            mHandleOwner = new WindowInteropHelper(this);
            mHandleOwner.Owner = owner;
        }

        public EMAboutDialog(Window owner, int demodays, int trialdays, EMREGSYSMODEL emRegSysModel, SOLTEVANVERSION eSolteVanVersion)
        {
            // Named controls are used right after this, so InitializeComponent must run first.
            InitializeComponent();
            this.Resources.MergeThemeFromApplication();

            this.Owner = owner;

            eEMRegSysModel = emRegSysModel;

            ucHeader.txtHeaderInformation.Text = TranslationManager.Instance.GetString(TKeyConst.TXT_HEADERINFORMATION_ABOUT);
            txtAboutProduct.Text = AppHelper.Instance.ProductTitle;

            string buildVersion = null;

            string buildVersionFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BuildAndDBVersion.xml");

            // Any failure in loading or parsing ends up as a null version, so the registry
            // fallback below runs. A missing DataBuildVersion node makes SelectSingleNode return
            // null, and the InnerText call then throws into this catch.
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(buildVersionFilePath);
                buildVersion = xmlDoc.DocumentElement.SelectSingleNode("DataBuildVersion").InnerText;
            }
            catch
            {
                buildVersion = null;
            }

            if (string.IsNullOrEmpty(buildVersion))
            {
                // Second source: the "Version" registry value, asked of AppHelper with both the
                // LocalMachine and CurrentUser hives.
                buildVersion = AppHelper.Instance.GetRegistryString("", "Version", null, Registry.LocalMachine, Registry.CurrentUser);
            }

            if (string.IsNullOrEmpty(buildVersion))
            {
                buildVersion =
                    Assembly.GetEntryAssembly().GetName().Version.ToString();
            }

            txtProductVersion.Text = buildVersion;

            try
            {
                // Any failure, whether building the version object or reading the GAC, is only
                // traced. In that case txtPortalParserVersion keeps its markup text.
                mcVideoSitesVersion = new VideoSitesVersion(eSolteVanVersion);
                //get the version number
                if (!string.IsNullOrEmpty(mcVideoSitesVersion.Assemblyname))
                {
                    txtPortalParserVersion.Text = AppHelper.GetGACVersion(mcVideoSitesVersion.Assemblyname).ToString();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("error getting the loading VideoSitesVersion {0}", ex.Message), "Ralbevel.ApplicationAssembly.EMAboutDialog");
            }

            // The expired and non-expired variants of each state show the same label. For example,
            // FREE_TRIAL_EXPIRED shows the demo text and FULL_EXPIRED shows the full text. A state
            // with no case leaves txtLICENSEType as set in markup.
            if (emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4 || emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                switch (RegSys4.Instance.AppState)
                {
                    case RegSys4.ApplicationState.UNREGISTERED:
                        txtLICENSEType.Text = TranslationManager.Instance.GetString(TKeyConst.TXT_UNREGISTERED);
                        break;

                    case RegSys4.ApplicationState.FREE_DEMO:
                        txtLICENSEType.Text = TranslationManager.Instance.GetString(TKeyConst.TXT_DEMO);
                        break;
                    case RegSys4.ApplicationState.FREE_DEMO_EXPIRED:
                        txtLICENSEType.Text = TranslationManager.Instance.GetString(TKeyConst.TXT_DEMO);
                        break;

                    case RegSys4.ApplicationState.REGISTERED_DEMO:
                        txtLICENSEType.Text = TranslationManager.Instance.GetString(TKeyConst.TXT_DEMO);
                        break;
                    case RegSys4.ApplicationState.REGISTERED_DEMO_EXPIRED:
                        txtLICENSEType.Text = TranslationManager.Instance.GetString(TKeyConst.TXT_DEMO);
                        break;

                    case RegSys4.ApplicationState.FREE_TRIAL:
                        txtLICENSEType.Text = TranslationManager.Instance.GetString(TKeyConst.TXT_DEMO);
                        break;
                    case RegSys4.ApplicationState.FREE_TRIAL_EXPIRED:
                        txtLICENSEType.Text = TranslationManager.Instance.GetString(TKeyConst.TXT_DEMO);
                        break;

                    case RegSys4.ApplicationState.FULL_EXPIRED:
                        txtLICENSEType.Text = TranslationManager.Instance.GetString(TKeyConst.TXT_FULL);
                        break;
                    case RegSys4.ApplicationState.FULL:
                        txtLICENSEType.Text = TranslationManager.Instance.GetString(TKeyConst.TXT_FULL);
                        break;

                    case RegSys4.ApplicationState.SUBSCRIPTION:
                        txtLICENSEType.Text = TranslationManager.Instance.GetString(TKeyConst.TEXT_SUBSCRIPTION);
                        break;
                    case RegSys4.ApplicationState.SUBSCRIPTION_EXPIRED:
                        txtLICENSEType.Text = TranslationManager.Instance.GetString(TKeyConst.TEXT_SUBSCRIPTION);
                        break;

                    case RegSys4.ApplicationState.PRESS:
                        txtLICENSEType.Text = TranslationManager.Instance.GetString(TKeyConst.TXT_FULL);
                        break;

                    case RegSys4.ApplicationState.PRESS_EXPIRED:
                        txtLICENSEType.Text = TranslationManager.Instance.GetString(TKeyConst.TXT_FULL);
                        break;
                }
            }
            else
            {
                // Older model: the six checks compare against different values, so at most one
                // label is written. Any other RegState leaves the label unchanged.
                if (RegSys.Instance.RegState == RegSys.RegStates.UNREGISTERED)
                {
                    txtLICENSEType.Text = TranslationManager.Instance.GetString(TKeyConst.TXT_UNREGISTERED);
                }

                if (RegSys.Instance.RegState == RegSys.RegStates.FREEDEMO)
                {
                    txtLICENSEType.Text = TranslationManager.Instance.GetString(TKeyConst.TXT_DEMO);
                }

                if (RegSys.Instance.RegState == RegSys.RegStates.FREEDEMO_EXPIRED)
                {
                    txtLICENSEType.Text = TranslationManager.Instance.GetString(TKeyConst.TXT_DEMO);
                }

                if (RegSys.Instance.RegState == RegSys.RegStates.REGISTEREDDEMO)
                {
                    txtLICENSEType.Text = TranslationManager.Instance.GetString(TKeyConst.TXT_DEMO);
                }

                if (RegSys.Instance.RegState == RegSys.RegStates.REGISTEREDDEMO_EXPIRED)
                {
                    txtLICENSEType.Text = TranslationManager.Instance.GetString(TKeyConst.TXT_DEMO);
                }

                if (RegSys.Instance.RegState == RegSys.RegStates.FULL)
                {
                    txtLICENSEType.Text = TranslationManager.Instance.GetString(TKeyConst.TXT_FULL);
                }
            }
            //license types end

            txtAboutCopyright.Text = AppHelper.Instance.ProductCopyright;
            txtAboutCompany.Text = AppHelper.Instance.ProductTrademark;

            //license duration time

            if (emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4 || emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                DateTime? oExpireDate = null;
                try
                {
                    // If loading the license info fails, an error message is shown modally.
                    // Execution then still goes on to read the end date below.
                    RegSys4.Instance.GetLicenseInfoXML();
                }
                catch (RegSys4Exception ex)
                {
                    Trace.WriteLine(string.Format("get Licence Info Exception {0}", ex.Message), "Ralbevel.ApplicationAssembly.EMAboutDialog");
                    // Owned by this dialog's owner: this dialog is not shown yet, so it cannot own one.
                    EMMessageDialog oMessageDialog = new EMMessageDialog(owner, TranslationManager.Instance.Translate(TKeyConst.MSG_NO_EMREGSYS4_KEY).ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Error);
                    // On the IntPtr constructor path the owner parameter is null here, so this
                    // message box has no owner window.
                    oMessageDialog.ShowDialog();
                }

                // A null end date means the license has no expiry. The date panel is then hidden
                // and only the never-expires text is set.
                oExpireDate = RegSys4.Instance.GetLicenseEndDate();

                if (!oExpireDate.HasValue)
                {
                    txtKeyExpireDate.Text = TranslationManager.Instance.GetString(TKeyConst.TXT_NEVER_EXPIRES);
                    panelDate.Visibility = Visibility.Collapsed;
                }
                else
                {
                    txtKeyExpireDate.Text = oExpireDate.Value.ToShortDateString();
                }
            }
            else if (RegSys.Instance.RegState == RegSys.RegStates.FULL)
            {
                // The date is computed from today: now plus the remaining update days. For
                // example, 30 remaining days shown on the first of a month give a date about a
                // month later. The date panel is shown only for the serial-with-duration model.
                DateTime oExpireDate = System.DateTime.Now;
                oExpireDate = oExpireDate.AddDays(RegSys.Instance.RemainingUpdateDays);
                txtKeyExpireDate.Text = oExpireDate.ToShortDateString();
                if (eEMRegSysModel == EMREGSYSMODEL.EMRegSysModelSerialWithDuration)
                {
                    panelDate.Visibility = Visibility.Visible;
                }
                else
                {
                    panelDate.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                // Demo and other states: today plus the remaining demo days. The visibility of
                // panelDate is not changed on this path.
                DateTime oExpireDate = System.DateTime.Now;
                oExpireDate = oExpireDate.AddDays(RegSys.Instance.RemainingDemoDays);
                txtKeyExpireDate.Text = oExpireDate.ToShortDateString();
            }

            //license duration time end

            double dAboutHeightContent = 520;

            // Each link button whose registry URL is null or empty is collapsed, and 20 is taken
            // off the base content height of 520.
            string sProductEulaUrl = AppHelper.Instance.GetRegistryString("", "ProductEulaUrl", null, Registry.LocalMachine, Registry.CurrentUser);
            Visibility visCollapsed = Visibility.Collapsed;

            if (string.IsNullOrEmpty(sProductEulaUrl))
            {
                btnEula.Visibility = visCollapsed;
                dAboutHeightContent = dAboutHeightContent - 20;
            }


            string sProductPrivacyPolicyUrl = AppHelper.Instance.GetRegistryString("", "ProductPrivacyPolicyUrl", null, Registry.LocalMachine, Registry.CurrentUser);

            if (string.IsNullOrEmpty(sProductPrivacyPolicyUrl))
            {
                btnPrivacyPolicy.Visibility = visCollapsed;
                dAboutHeightContent = dAboutHeightContent - 20;
            }

            string sProductCancellationPolicyUrl = AppHelper.Instance.GetRegistryString("", "ProductCancellationPolicyUrl", null, Registry.LocalMachine, Registry.CurrentUser);

            if (string.IsNullOrEmpty(sProductCancellationPolicyUrl))
            {
                btnCancellationPolicy.Visibility = visCollapsed;
                dAboutHeightContent = dAboutHeightContent - 20;
            }

            string sProductUninstallUrl = AppHelper.Instance.GetRegistryString("", "ProductUninstallUrl", null, Registry.LocalMachine, Registry.CurrentUser);

            if (string.IsNullOrEmpty(sProductUninstallUrl))
            {
                btnHowToUninstall.Visibility = visCollapsed;
                dAboutHeightContent = dAboutHeightContent - 20;

            }

            string aboutInformationstring = TranslationManager.Instance.GetString(TKeyConst.TXT_ABOUT_INFORMATIONS);

            // Longer translated about text needs more room: over 235 characters adds 40 and over
            // 190 adds 20. For example, with two links missing and a 200-character text, the
            // content height is 520 - 40 + 20 = 500.
            if (aboutInformationstring.Length > 235)
            {
                dAboutHeightContent = dAboutHeightContent + 40;
            }
            else if (aboutInformationstring.Length > 190)
            {
                dAboutHeightContent = dAboutHeightContent + 20;
            }

            // The window is 50 taller than its content, which gives 550 in the example above.
            // LayoutRoot and shadow both get the content height.
            this.Height = dAboutHeightContent + 50;
            LayoutRoot.Height = dAboutHeightContent;
            shadow.Height = dAboutHeightContent;

        }

        ~EMAboutDialog()
        {
        }

        #region events
        /// <summary>
        /// Lets the user drag the borderless window. DragMove throws InvalidOperationException when
        /// the left button is not pressed, and that exception is ignored here.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                DragMove();
            }
            catch (Exception)
            {
            }
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult is set only if nothing has set it yet. Setting it on a window shown
            // with ShowDialog closes the window.
            if (!this.DialogResult.HasValue)
            {
                this.DialogResult = false;
            }
        }

        private void ButtonMinimize_Click(object sender, RoutedEventArgs e)
        {
            // The owner is minimized too, so the window and its owner go down together.
            this.WindowState = WindowState.Minimized;

            if (this.Owner != null)
            {
                this.Owner.WindowState = WindowState.Minimized;
            }
        }

        private void btnEula_Click(object sender, RoutedEventArgs e)
        {
            // The URL is read again from the registry at click time. Only null is checked here,
            // but an empty value already hid this button in the constructor.
            string sProductEulaUrl = AppHelper.Instance.GetRegistryString("", "ProductEulaUrl", null, Registry.LocalMachine, Registry.CurrentUser);
            if (sProductEulaUrl != null)
            {
                Process.Start(sProductEulaUrl);
            }
        }

        private void btnPrivacyPolicy_Click(object sender, RoutedEventArgs e)
        {
            // Read again at click time, like the EULA link. It opens only when the value is not
            // null.
            string sProductPrivacyPolicyUrl = AppHelper.Instance.GetRegistryString("", "ProductPrivacyPolicyUrl", null, Registry.LocalMachine, Registry.CurrentUser);
            if (sProductPrivacyPolicyUrl != null)
            {
                Process.Start(sProductPrivacyPolicyUrl);
            }
        }

        private void btnHowToUninstall_Click(object sender, RoutedEventArgs e)
        {
            // Read again at click time. The button was collapsed in the constructor when this
            // value was null or empty.
            string sProductUninstallUrl = AppHelper.Instance.GetRegistryString("", "ProductUninstallUrl", null, Registry.LocalMachine, Registry.CurrentUser);
            if (sProductUninstallUrl != null)
            {
                Process.Start(sProductUninstallUrl);
            }
        }

        private void btnCancellationPolicy_Click(object sender, RoutedEventArgs e)
        {
            // Read again at click time, the same way as the other policy links.
            string sProductCancellationPolicyUrl = AppHelper.Instance.GetRegistryString("", "ProductCancellationPolicyUrl", null, Registry.LocalMachine, Registry.CurrentUser);
            if (sProductCancellationPolicyUrl != null)
            {
                Process.Start(sProductCancellationPolicyUrl);
            }
        }

        private void btnCloseAbout_Click(object sender, RoutedEventArgs e)
        {
            // Close leaves DialogResult as it is, unlike the close button handler above.
            this.Close();
        }

        private void txtAboutCompany_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The trademark text is passed to Process.Start as the target, but only when it is
            // non-empty.
            string sProductCompanyUrl = AppHelper.Instance.ProductTrademark;
            if (sProductCompanyUrl != null && sProductCompanyUrl.Length > 0)
            {
                Process.Start(sProductCompanyUrl);
            }
        }
        #endregion
    }
}
