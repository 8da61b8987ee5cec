/*
 * Builds small info windows in code. EMInfoDialog lays out one wrapped text and a close button,
 * and each subclass only works out the text it hands to the base constructor. The text comes from
 * static helpers because it must exist before the base constructor runs. Constructors taking an
 * IntPtr chain to the Window overload with a null owner, so the window centres on the screen, and
 * then attach the native owner handle through SetOwner.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Ralbevel.ApplicationUtils;
using Ralbevel.Localization;
using Ralbevel.Registration.RegSys4;

namespace Ralbevel.ApplicationAssembly
{
    /// <summary>A small code-built dialog: one text and a close button.</summary>
    public class EMInfoDialog : Window
    {
        public EMInfoDialog(Window owner, string text)
        {
            Owner = owner;
            Title = AppHelper.Instance.ProductTitle;
            SizeToContent = SizeToContent.WidthAndHeight;
            // With no WPF owner there is nothing to centre on, so the screen centre is used; this
            // also holds for the IntPtr constructors, whose owner is set only after this line has
            // run.
            WindowStartupLocation = owner == null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner;
            // With IsCancel and IsDefault set, Escape and Enter both raise this button's Click,
            // and the handler below closes the window.
            Button close = new Button { Content = TranslationManager.Instance.GetString(EMApplicationAssembly.ML.BtnClose), IsCancel = true, IsDefault = true, Margin = new Thickness(10), HorizontalAlignment = HorizontalAlignment.Right, MinWidth = 80 };
            close.Click += (s, e) => Close();
            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            // MaxWidth 400 with wrapping keeps a long text from widening the window, since
            // SizeToContent makes the window follow the content's size.
            panel.Children.Add(new TextBlock { Text = text, TextWrapping = TextWrapping.Wrap, MaxWidth = 400, Margin = new Thickness(10) });
            panel.Children.Add(close);
            Content = panel;
        }

        /// <summary>
        /// Attaches a native Win32 owner handle, for callers that hold only an HWND and no WPF
        /// Window.
        /// </summary>
        protected void SetOwner(IntPtr owner)
        {
            new WindowInteropHelper(this).Owner = owner;
        }
    }

    /// <summary>Tells of a newer video-sites library on the server.</summary>
    public class EMVideoSitesDialog : EMInfoDialog
    {
        public EMVideoSitesDialog(IntPtr owner, int demodays, int trialdays, SOLTEVANVERSION version) : this((Window)null, demodays, trialdays, version) { SetOwner(owner); }

        public EMVideoSitesDialog(Window owner, int demodays, int trialdays, SOLTEVANVERSION version) : base(owner, ServerVersionText(version)) { }

        private static string ServerVersionText(SOLTEVANVERSION version)
        {
            VideoSitesVersion v = new VideoSitesVersion(version);
            // Example: with a library in use and a newer server version "1.2", the text is
            // "SolteVan 1.2". When VersionCheck is false (library not used, no newer version, or
            // no parseable server element), the fallback translation is shown instead.
            return v.VersionCheck() ? v.Assemblyname + " " + v.sServerVersion : TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormUpdateAgentServerNotAccessible);
        }
    }

    /// <summary>Tells that new profiles are on the update server.</summary>
    public class EMProfilesDialog : EMInfoDialog
    {
        public EMProfilesDialog(Window owner, int demodays, int trialdays) : base(owner, TranslationManager.Instance.GetString("IDS_DLG_T0_UPDATE_AVAILABLE")) { }
    }

    /// <summary>Shows the upgrade offer the registration system names.</summary>
    public class EMUpgradeDialog : EMInfoDialog
    {
        public EMUpgradeDialog(IntPtr owner) : this((Window)null) { SetOwner(owner); }

        public EMUpgradeDialog(Window owner) : base(owner, UpgradeText()) { }

        private static string UpgradeText()
        {
            // Only a RegSys4Exception is turned into the fallback text; any other exception passes
            // on to whoever constructs the dialog.
            try { return RegSys4.Instance.GetUpgradeNotifier(); }
            catch (RegSys4Exception) { return TranslationManager.Instance.GetString(EMApplicationAssembly.ML.FormUpdateAgentServerNotAccessible); }
        }
    }
}
