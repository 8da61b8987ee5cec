/*
 * Main window that hosts a video list and a settings panel side by side in a horizontally
 * scrolling view, plus a tray icon and custom title-bar buttons. The constructor builds the tray
 * icon, ensures a per-user registry key, creates the EMApplicationAssembly, and places the video
 * list in the left border, followed by a blocking splash screen and a command-line help check. On
 * Loaded, the registration check decides whether the window stays open and runs its update and
 * site checks. SlideTo and the dispatcher timer share the slide fields: SlideTo sets a start
 * offset and step, and each tick advances the scroll position until the tick count runs out.
 */
using Ralbevel.ApplicationAssembly;
using Ralbevel.ApplicationUtils;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace MovieSaver4
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        // Public variables
        public EMApplicationAssembly appAssembly;
        /// <summary>
        /// Created in the constructor but attached to borderSlideRight only when SlideTo shows it;
        /// Window_Loaded still reads its checkboxes.
        /// </summary>
        public ucSettings ctrlSettings;
        public ucVideoList ctrlVideoList;


        // Private variables
        private System.Windows.Threading.DispatcherTimer TimerDispatcher;

        /// <summary>
        /// dSlideFrom and dSlideTo only feed the step calculation; dSlideOffset is the live
        /// position that each tick advances, and iSlideTicks counts ticks since the slide started.
        /// </summary>
        private double dSlideFrom;
        private double dSlideTo;
        private double dSlideOffset;
        private double dSlideStep;
        private int iSlideTicks;
        /// <summary>
        /// Both limits are passed by value into the EMApplicationAssembly constructor, so changing
        /// them after construction does not affect that object.
        /// </summary>
        public int g_iMaxDemoDays = 2;
        public int g_iMaxTrialDays = 5;
        public int iUpdateDays = -1;

        public string StatusText
        {
            get { return (string)GetValue(StatusTextProperty); }
            set
            {
                // Dependency properties raise change notifications only when the value differs, so
                // writing an empty string first makes a repeat of the same text still count as a
                // change.
                SetValue(StatusTextProperty, "");
                SetValue(StatusTextProperty, value);
            }
        }
        /// <summary>
        /// Defaults to an empty string; XAML bindings reach it because the constructor sets
        /// DataContext to this window.
        /// </summary>
        public static readonly DependencyProperty StatusTextProperty =
            DependencyProperty.Register("StatusText", typeof(string), typeof(MainWindow),
            new UIPropertyMetadata(""));

        public MainWindow()
        {
            InitializeComponent();

            this.DataContext = this;

            Assembly assemblyInfo = Assembly.GetExecutingAssembly();
            string strFileName = assemblyInfo.Location;

            // Uses the executable's own associated icon as the tray icon.
            System.Drawing.Icon appIcon = System.Drawing.Icon.ExtractAssociatedIcon(strFileName);

            System.Windows.Forms.NotifyIcon notifyIcon = new System.Windows.Forms.NotifyIcon();
            notifyIcon.Icon = appIcon;
            notifyIcon.Visible = true;
            notifyIcon.Click += notifyIcon_Click;
            notifyIcon.BalloonTipClicked += notifyIcon_BalloonTipClicked;
            // The lambda captures the local NotifyIcon so it can be disposed when the window
            // closes.
            this.Closed += (s, e) => notifyIcon.Dispose();

            //------------------------------
            // Set Header image
            //------------------------------

            imgHeader.Source = new BitmapImage(new Uri("UI/logo-wide.png", UriKind.Relative));

            AssemblyTitleAttribute titleAssemblyInfo = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute));
            string strTitle = titleAssemblyInfo.Title;
            AssemblyCompanyAttribute companyAssemblyInfo = (AssemblyCompanyAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCompanyAttribute));
            string strCompany = companyAssemblyInfo.Company;

            try
            {
                // For example, company "A" and title "B" give HKCU\SOFTWARE\A\B. CreateSubKey
                // opens the key if it already exists, the handle is closed at once, and any
                // failure is ignored.
                string strCoreKey = String.Format("SOFTWARE\\{0}\\{1}", strCompany, strTitle);
                Registry.CurrentUser.CreateSubKey(strCoreKey).Close();
            }
            catch { }

            appAssembly = new EMApplicationAssembly(this, g_iMaxDemoDays, g_iMaxTrialDays);

            this.Title = AppHelper.Instance.ProductTitle;

            //-------------------------
            // Timer
            //-------------------------
            TimerDispatcher = new System.Windows.Threading.DispatcherTimer();
            // 0.04 s gives 25 ticks per second, so a full slide of 11 ticks takes about 0.44 s.
            TimerDispatcher.Interval = TimeSpan.FromSeconds(0.04);
            TimerDispatcher.Tick += TimerDispatcher_Tick;

            //----------------------------------
            // Start settings control
            //----------------------------------
            ctrlSettings = new ucSettings();

            ctrlVideoList = new ucVideoList();

            // The start state shows the video list at offset 0 with the right border empty until
            // settings are requested.
            borderSlideLeft.Child = ctrlVideoList;
            borderSlideRight.Child = null;
            scrollMainMetro.ScrollToHorizontalOffset(0);


            //--------------------------------
            // Show SplashScreen
            //--------------------------------
            Start_SplashScreen();


            //--------------------------------
            // Open the help when it is
            // requested on the command line
            //--------------------------------
            CheckCommandLine();
        }
        /// <summary>
        /// Runs synchronously on the UI thread: the constructor does not continue until the
        /// 2-second sleep ends and the splash window is closed.
        /// </summary>
        private void Start_SplashScreen()
        {
            wndSplashScreen splashScreen = new wndSplashScreen();
            splashScreen.Show();

            System.Threading.Thread.Sleep(2000);

            splashScreen.Close();
        }
        /// <summary>
        /// args[0] is the program path, so the first user argument is args[1]. The match is a
        /// case-insensitive prefix, so "/HELP" and "/helpfile" both open help, and any exception is
        /// swallowed.
        /// </summary>
        private void CheckCommandLine()
        {
            string[] args = Environment.GetCommandLineArgs();

            if (args.Length > 1)
            {
                try
                {
                    string strArgument = args[1];

                    if (strArgument.ToLower().StartsWith("/help"))
                        AppHelper.Instance.CallHelp(null, "Help", false);
                }
                catch { }
            }
        }
        private void btnRegister_Click(object sender, RoutedEventArgs e)
        {
            appAssembly.ShowRegistrationDialog();
        }
        void Window_Initialized(object sender, EventArgs e)
        {
        }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // If registration fails, the window closes and none of the later checks run.
            if (appAssembly.CheckRegistration())
            {
                appAssembly.CheckUpgradeNotifier();

                // IsChecked is nullable, and an indeterminate (null) state counts as unchecked.
                if (ctrlSettings.checkAutoMaximize.IsChecked ?? false)
                {
                    this.WindowState = System.Windows.WindowState.Maximized;
                }

                bool bAutoUpdate = ctrlSettings.checkAutoUpdate.IsChecked ?? false;

                if (bAutoUpdate)
                {
                    // Called without awaiting, so Loaded returns while the update and video-site
                    // checks continue.
                    appAssembly.CheckUpdateAsync();
                }

                appAssembly.CheckVideoSitesAsync();
            }
            else
            {
                this.Close();
            }
        }

        void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Reuses the list's cancel-button handler with null arguments so that closing the
            // window cancels any running download.
            ctrlVideoList.btnCancelDownload_Click(null, null);
        }
        protected override void OnStateChanged(EventArgs e)
        {
            switch (this.WindowState)
            {
                case WindowState.Minimized:
                    // Reads the MainWindow/MinimizeToTray registry value with a default of 0. Any
                    // nonzero value hides the window, leaving only the tray icon, whose click
                    // handler shows it again.
                    if (AppHelper.Instance.GetRegistryInt("MainWindow", "MinimizeToTray", 0) != 0)
                    {
                        this.Hide();
                    }

                    break;
            }

            base.OnStateChanged(e);
        }

        /// <summary>
        /// Opens the help on F1.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F1)
            {
                AppHelper.Instance.CallHelp(null, "Help", false);
            }
        }
        private void TopGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A double click toggles maximized and normal and swaps the two title buttons, then
            // returns without dragging.
            if (e.ClickCount == 2)
            {
                if (this.WindowState == WindowState.Maximized)
                {
                    this.WindowState = WindowState.Normal;
                    this.btnMaximize.Visibility = Visibility.Visible;
                    this.btnNormalize.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.WindowState = WindowState.Maximized;
                    this.btnMaximize.Visibility = Visibility.Collapsed;
                    this.btnNormalize.Visibility = Visibility.Visible;
                }

                return;
            }

            try
            {
                // DragMove throws when the left button is not pressed, for example on a
                // right-button press, and that exception is ignored here.
                this.DragMove();
            }
            catch (Exception)
            {
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            appAssembly.ShowUpdateDialog();
        }

        private void btnAbout_Click(object sender, RoutedEventArgs e)
        {
            appAssembly.ShowAboutDialog();
        }

        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            AppHelper.Instance.CallHelp(null, "Help", false);
        }

        private void TimerDispatcher_Tick(object sender, EventArgs e)
        {
            // Slide the Metro UI smoothly

            dSlideOffset += dSlideStep;

            // Each tick moves by one step. The tick that takes iSlideTicks from 10 to 11 stops the
            // timer, so 11 steps are applied in total.
            scrollMainMetro.ScrollToHorizontalOffset(dSlideOffset);

            iSlideTicks++;

            if (iSlideTicks > 10)
            {
                TimerDispatcher.Stop();
            }
        }

        public void SlideTo(UserControl uc)
        {
            // Only ucVideoList and ucSettings are handled. Any other control type leaves the view
            // unchanged.
            if(uc.GetType() == typeof(ucVideoList))
            {
                // The video list slides back only when the view is not already at offset 0. The
                // step is negative: for ScrollableWidth 800 it is (0 - 800) / 10 = -80 per tick,
                // starting from the current offset.
                if (scrollMainMetro.HorizontalOffset > 0)
                {
                    try
                    {
                        borderSlideLeft.Child = uc;

                        dSlideFrom = scrollMainMetro.ScrollableWidth;
                        dSlideTo = 0.0;

                        dSlideOffset = scrollMainMetro.HorizontalOffset;

                        dSlideStep = (dSlideTo - dSlideFrom) / 10.0;

                        iSlideTicks = 0;

                        TimerDispatcher.Start();
                    }
                    catch { }
                }
            }
            else if (uc.GetType() == typeof(ucSettings))
            {
                // Settings slide in only from offset 0, which blocks a restart while the view is
                // already right of the start. For ScrollableWidth 800 the step is (800 - 0) / 10 =
                // 80 per tick.
                if (scrollMainMetro.HorizontalOffset == 0)
                {
                    try
                    {
                        borderSlideRight.Child = uc;

                        dSlideFrom = 0.0;
                        dSlideTo = scrollMainMetro.ScrollableWidth;

                        dSlideOffset = scrollMainMetro.HorizontalOffset;

                        dSlideStep = (dSlideTo - dSlideFrom) / 10.0;

                        iSlideTicks = 0;

                        TimerDispatcher.Start();
                    }
                    catch { }
                }
            }
        }
        
        private void MainGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Keeps the visible panel aligned after a resize. Each slide border is bound to
            // MainGrid's width, so the scroll offset has to follow that width. A positive offset
            // means the right panel is showing.
            if (scrollMainMetro.HorizontalOffset > 0)
                scrollMainMetro.ScrollToHorizontalOffset(MainGrid.ActualWidth);
            else
                scrollMainMetro.ScrollToHorizontalOffset(0);
        }

        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            // SlideTo does nothing unless the view is at offset 0, so repeated clicks while
            // settings are showing have no effect.
            this.SlideTo(ctrlSettings);
        }

        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;            
        }
        private void btnMaximize_Click(object sender, RoutedEventArgs e)
        {
            this.btnMaximize.Visibility = Visibility.Collapsed;
            this.btnNormalize.Visibility = Visibility.Visible;
            // Buttons are swapped before the state change; TopGrid_MouseDown keeps the same
            // pairing for double clicks.
            this.WindowState = WindowState.Maximized;
        }

        private void btnNormalize_Click(object sender, RoutedEventArgs e)
        {
            this.btnNormalize.Visibility = Visibility.Collapsed;
            this.btnMaximize.Visibility = Visibility.Visible;
            this.WindowState = WindowState.Normal;
        }
        private void notifyIcon_Click(object sender, EventArgs e)
        {
            // Show is needed because minimizing to tray hides the window; the state is then reset
            // from Minimized to Normal.
            this.Show();
            this.WindowState = WindowState.Normal;
        }

        private void notifyIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            // Clicking the balloon tip forwards to the video list's add-image handler with null
            // arguments.
            ctrlVideoList.ImageAdd_MouseLeftButtonUp(null, null);
        }
    }
}
