/*
 * Wraps two registration back ends behind one per-process object: RegSys for older models, and
 * RegSys4 for the Version4 and Version45 models. It opens the licensing, subscription, update,
 * video-sites, profile, about and message dialogs against either a WPF owner window or a native
 * window handle. The constructor reads attributes on the entry assembly to pick the model, the
 * demo day counts and which background workers exist. Most later calls branch on emRegSysModel, so
 * that field and the two registration objects are the shared state. Registration and update checks
 * run on the calling thread; the video-sites and profile checks run on BackgroundWorker instances
 * whose completion handlers open the dialogs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

using System.ComponentModel;
using System.Reflection;
using System.Net;
using System.IO;
using System.Security.Principal;
using System.Security;
using System.Windows.Interop;
using System.Text.RegularExpressions;

using Microsoft.Win32;

using SyreFen.ViewModels;

using Ralbevel.ApplicationUtils;
using Ralbevel.Common;
using Ralbevel.Registration.RegSys;
using Ralbevel.Registration.RegSys4;

using LicenseOverview;
using RegistrationNotifications;

namespace Ralbevel.ApplicationAssembly
{
    /***********************************************
     * EMApplicationAssembly
     **********************************************/
    public sealed partial class EMApplicationAssembly
    {
        /// <summary>
        /// Flags copied from the SyreFenFeatures attribute of the entry assembly; they stay at
        /// their default when that attribute is absent.
        /// </summary>
        private Options nOptions;
        /// <summary>
        /// WPF owner for dialogs. When it is null, every dialog method falls back to intpOwner, so
        /// exactly one of the two owners is in effect.
        /// </summary>
        private Window windowOwner;
        /// <summary>
        /// Native owner handle set only by the IntPtr constructor; it stays IntPtr.Zero for
        /// instances made through the Window constructor or through Instance.
        /// </summary>
        private IntPtr intpOwner;
        /// <summary>
        /// Assigned only for models other than Version4, Version45 and NONE; stays null otherwise,
        /// so methods that use it directly depend on such a model.
        /// </summary>
        private RegSys eMRegistrationSystem;
        /// <summary>
        /// Assigned only for the Version4 and Version45 models, both of which take the shared
        /// RegSys4.Instance. Stays null for every other model.
        /// </summary>
        private RegSys4 eM4RegistrationSystem;
        /// <summary>
        /// Passed to every dialog constructor. It starts at 2 and is overwritten from
        /// AssemblyEMRegSysFreeDemoDays only for the older RegSys model.
        /// </summary>
        private int iDemoDays;
        /// <summary>
        /// Passed alongside iDemoDays. It starts at 5 and is overwritten from
        /// AssemblyEMRegSysRegisteredDemoDays only for the older RegSys model.
        /// </summary>
        private int iNoDemoDays;
        /// <summary>
        /// -1 means "not read"; only the older RegSys model replaces it. A value of exactly 0 makes
        /// CheckUpdateAsync, CheckVideoSitesAsync and CheckProfilesAsync return at once.
        /// </summary>
        private int iRemainingUpdateDays;
        /// <summary>
        /// Decides whether the video-sites worker exists and is passed to the about and video-sites
        /// dialogs; SolteVanNotUsed disables the worker.
        /// </summary>
        private SOLTEVANVERSION solteVanVersion;

        public delegate void RegistrationClosedEvent();     // this event will raise, after the registration or subscription window has been closed
        public event RegistrationClosedEvent RegistrationClosed;

        /// <summary>
        /// Raised through ExecuteSubscriptionOpenProject with the project number the caller
        /// supplies.
        /// </summary>
        public delegate void SubscriptionOpenProjectEvent(string number);
        public event SubscriptionOpenProjectEvent SubscriptionOpenProject;

        /// <summary>
        /// Raised through ExecuteSubscriptionCreateProject with the project number the caller
        /// supplies.
        /// </summary>
        public delegate void SubscriptionCreateProjectEvent(string number);
        public event SubscriptionCreateProjectEvent SubscriptionCreateProject;

        /// <summary>
        /// Selects the registration back end. It is public and read by nearly every method, so
        /// changing it after construction can point calls at a registration object that was never
        /// assigned.
        /// </summary>
        public EMREGSYSMODEL emRegSysModel;

        /// <summary>
        /// Member for BackgroundWorker work(er).
        /// </summary>
        private BackgroundWorker backgroundUpdate;
        /// <summary>
        /// Receives the update XML from the active registration system inside EMUpdateAvailable and
        /// is parsed there; it stays null until that method runs.
        /// </summary>
        private string sUpdateInfo;

        /// <summary>
        /// Member for BackgroundWorker work(er).
        /// </summary>
        private BackgroundWorker backgroundVideoSites;
        /// <summary>
        /// Written by backgroundVideoSites_DoWork on the worker thread and read in the completion
        /// handler; null means the version check did not succeed, and no dialog is shown then.
        /// </summary>
        private string sServerVersion;

        /// <summary>
        /// Member for BackgroundWorker work(er).
        /// </summary>
        private BackgroundWorker backgroundProfiles;
        /// <summary>
        /// Raw FTP directory listing from backgroundProfiles_DoWork, null when the request fails;
        /// the completion handler prefixes it with the server directory.
        /// </summary>
        private string sProfiles;

        /// <summary>
        /// Member for subscibing an extra application.
        /// </summary>
        private IList<EMApplicationAssembly> appsToKeepUpdated;

        /// <summary>
        /// Currently open registration dialog.
        /// </summary>
        private EMRegistrationDialog regover;

        /// <summary>
        /// GetRegSys was called by an external manager.
        /// This method is only for the transition phase
        /// and will be removed as soon as possible!
        /// </summary>
        public RegSys GetRegSys()
        {
            // Null unless an older (non-Version4, non-Version45, non-NONE) model was selected in
            // the constructor.
            return eMRegistrationSystem;
        }

        /// <summary>
        /// GetRegSys4 was called by an external manager.
        /// This method is only for the transition phase
        /// and will be removed as soon as possible!
        /// </summary>
        public RegSys4 GetRegSys4()
        {
            // Null unless the Version4 or Version45 model was selected; both models share the
            // RegSys4.Instance object.
            return eM4RegistrationSystem;
        }

        /// <summary>
        /// Set once in the constructor, from AssemblySolteVanVersionAttribute or to SolteVanNotUsed
        /// when that attribute is absent.
        /// </summary>
        public SOLTEVANVERSION SolteVanVersion
        {
            get { return solteVanVersion; }
        }

        /// <summary>
        /// Current instance property of the singleton.
        /// </summary>
        private static EMApplicationAssembly instance;
        /// <summary>
        /// Lazily creates an instance with no owner window and no native handle, so dialogs opened
        /// through it fall back to IntPtr.Zero as owner.
        /// </summary>
        public static EMApplicationAssembly Instance
        {
            get
            {
                // The constructor also stores itself here when this is null, so the first instance
                // built either way becomes the singleton.
                if (instance == null)
                {
                    instance = new EMApplicationAssembly((Window)null, 0, 0);
                }
                return instance;
            }
        }

        /// <summary>
        /// Runs on the finalizer thread. Workers that are idle are left alone; a busy worker is
        /// cancelled if it allows cancellation and disposed otherwise.
        /// </summary>
        ~EMApplicationAssembly()
        {
            // The workers created in the constructor never set WorkerSupportsCancellation, and
            // BackgroundWorker defaults it to false, so a busy worker built here reaches the
            // Dispose branch.
            if (backgroundUpdate != null)
            {
                if (backgroundUpdate.IsBusy)
                {
                    if (backgroundUpdate.WorkerSupportsCancellation)
                    {
                        backgroundUpdate.CancelAsync();
                    }
                    else
                    {
                        backgroundUpdate.Dispose();
                    }
                }
            }

            if (backgroundVideoSites != null)
            {
                if (backgroundVideoSites.IsBusy)
                {
                    if (backgroundVideoSites.WorkerSupportsCancellation)
                    {
                        backgroundVideoSites.CancelAsync();
                    }
                    else
                    {
                        backgroundVideoSites.Dispose();
                    }
                }
            }

            if (backgroundProfiles != null)
            {
                if (backgroundProfiles.IsBusy)
                {
                    if (backgroundProfiles.WorkerSupportsCancellation)
                    {
                        backgroundProfiles.CancelAsync();
                    }
                    else
                    {
                        backgroundProfiles.Dispose();
                    }
                }
            }

            // eM4RegistrationSystem is the shared RegSys4.Instance, so finalizing this wrapper
            // also disposes that shared object.
            if (eM4RegistrationSystem != null) eM4RegistrationSystem.Dispose();
        }

        /// <summary>
        /// Raises the SubscriptionOpenProject event.
        /// </summary>
        /// <param name="number">Project number.</param>
        public void ExecuteSubscriptionOpenProject(string number)
        {
            // The null test skips raising when no handler is attached; handlers run synchronously
            // on the caller's thread.
            if (SubscriptionOpenProject != null)
            {
                SubscriptionOpenProject(number);
            }

            return;
        }

        /// <summary>
        /// Raises the SubscriptionCreateProject event.
        /// </summary>
        /// <param name="number">Project number.</param>
        public void ExecuteSubscriptionCreateProject(string number)
        {
            // Same pattern as ExecuteSubscriptionOpenProject, for the create event.
            if (SubscriptionCreateProject != null)
            {
                SubscriptionCreateProject(number);
            }

            return;
        }

        /// <summary>
        /// Constructor of ApplicationAssembly
        /// </summary>
        /// <param name="owner">Extern set owner as Window => For Windows (WPF) applications</param>
        public EMApplicationAssembly(Window owner, int demoDays, int trialDays)
        {

            // counter variables for demo purposes
            iDemoDays = 2;
            // The demoDays and trialDays parameters are not read; these defaults apply to the
            // Version4, Version45 and NONE models, because only the older model reads day counts
            // from attributes.
            iNoDemoDays = 5;

            // counter variable for starter days
            iRemainingUpdateDays = -1;

            // This value is provisional. The video sites attribute check below always replaces it,
            // either with the attribute value or with SolteVanNotUsed.
            solteVanVersion = SOLTEVANVERSION.SolteVanVersion1;

            // create collector for all applications the Assembly is assigned to
            appsToKeepUpdated = new List<EMApplicationAssembly>();

            // The first constructed instance becomes the singleton. A second construction calls
            // Application.Current.Shutdown and then still runs the rest of this constructor.
            if (instance == null)
            {
                instance = this;
            }
            else
            {
                // Shutdown only requests the WPF application to end; execution continues below,
                // and the IntPtr constructor then overwrites instance with the new object anyway.
                Application.Current.Shutdown();
            }

            // Store owner as Window => For Windows (WPF) applications
            windowOwner = owner;

            // All attribute lookups read the entry assembly, so the host executable, not this
            // library, carries the registration configuration.
            Assembly sourceAssembly = Assembly.GetEntryAssembly();

            // Look for options attribute.
            SyreFenFeatures opt = (SyreFenFeatures)
                Attribute.GetCustomAttribute(sourceAssembly,
                    typeof(SyreFenFeatures));

            // Without the SyreFenFeatures attribute, nOptions stays at its default and the view
            // model visibilities are left unchanged.
            if (opt != null)
            {
                nOptions = opt.Options;
                // HasFlag tests each option on its own, so both HideMessages and
                // HideCompanyLogoInDialogHeader can apply together.
                if (nOptions.HasFlag(Options.HideMessages))
                {
                    EMApplicationViewModel.Instance.MessagesVisibility = Visibility.Hidden;
                }
                if (nOptions.HasFlag(Options.HideCompanyLogoInDialogHeader))
                {
                    EMApplicationViewModel.Instance.HeaderLogoVisibility = Visibility.Hidden;
                }
            }

            // Look for RegSys Version attribute
            AssemblyEMRegSysVersionAttribute versionAttribute = (AssemblyEMRegSysVersionAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(),
                typeof(AssemblyEMRegSysVersionAttribute));
            // The model comes from the attribute when present; otherwise only a process whose
            // AppDomain friendly name equals HELPER.DRIVER gets Version4.
            if (versionAttribute != null)
            {
                emRegSysModel = versionAttribute.EMRegSysVersion;
            }
            else
            {
                // Lets the driver host run without the version attribute by forcing the Version4
                // model.
                if (AppDomain.CurrentDomain.FriendlyName == HELPER.DRIVER)
                {
                    emRegSysModel = EMREGSYSMODEL.EMRegSysModelVersion4;
                }
                else
                {
                    // Any other host without the attribute gets an error box and a shutdown
                    // request, and construction then continues with emRegSysModel at its default
                    // value.
                    MessageBox.Show("This application unit cannot be loaded. Attribute 'AssemblyEMRegSysVersionAttribute' is missing. Please contact EMEA for assistance.", "Registration System Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    Application.Current.Shutdown();
                }
            }

            // Initialize object of Registration System class.
            if (emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4)
            {
                // Version4 and Version45 take the same RegSys4 singleton; callers tell them apart
                // only through emRegSysModel.
                eM4RegistrationSystem = RegSys4.Instance;
            }
            else if (emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                eM4RegistrationSystem = RegSys4.Instance;
            }
            else if (emRegSysModel != EMREGSYSMODEL.EMRegSysModelNONE)
            {
                // Every remaining model except NONE uses the older RegSys singleton. NONE leaves
                // both registration objects null, and CheckRegistration returns true at once for
                // it.
                eMRegistrationSystem = RegSys.Instance;
                // Only this model fills iRemainingUpdateDays, so the zero tests in the
                // Check...Async methods can stop work only for the older model.
                iRemainingUpdateDays = eMRegistrationSystem.RemainingUpdateDays;

                // Look for demo days attribute ( this is actually the trial mode, RegSys calls it DEMO mode )
                AssemblyEMRegSysFreeDemoDays freeDemoDaysAttribute
                    = (AssemblyEMRegSysFreeDemoDays)Attribute.GetCustomAttribute(sourceAssembly,
                                        typeof(AssemblyEMRegSysFreeDemoDays));
                // The older model requires both day-count attributes; a missing one throws from
                // the constructor, and no worker is set up.
                if (freeDemoDaysAttribute == null)
                {
                    throw new Exception("Registration system: AssemblyEMRegSysFreeDemoDays attribute is missing.");
                }
                // Replaces the default of 2 that was set at the top of the constructor.
                iDemoDays = freeDemoDaysAttribute.EMRegSysFreeDemoDays;

                // Look for demo days registered attribute
                AssemblyEMRegSysRegisteredDemoDays registeredDemoDaysAttribute
                    = (AssemblyEMRegSysRegisteredDemoDays)Attribute.GetCustomAttribute(sourceAssembly,
                                        typeof(AssemblyEMRegSysRegisteredDemoDays));
                if (registeredDemoDaysAttribute == null)
                {
                    throw new Exception("Registration system: AssemblyEMRegSysRegisteredDemoDays attribute is missing.");
                }
                // Replaces the default of 5 that was set at the top of the constructor.
                iNoDemoDays = registeredDemoDaysAttribute.EMRegSysRegisteredDemoDays;
            }

            // Look for video sites version attribute
            AssemblySolteVanVersionAttribute solteVanVersionAttribute
                = (AssemblySolteVanVersionAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(),
                typeof(AssemblySolteVanVersionAttribute));
            // The video-sites attribute is read for every model, including NONE.
            if (solteVanVersionAttribute != null)
            {
                solteVanVersion = solteVanVersionAttribute.SolteVanVersion;
            }
            else
            {
                solteVanVersion = SOLTEVANVERSION.SolteVanNotUsed;
            }

            // Look for search for update attribute.
            AssemblySearchForUpdateAttribute searchForUpdateAttribute
                = (AssemblySearchForUpdateAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(),
                typeof(AssemblySearchForUpdateAttribute));
            // The update worker exists only when the attribute is present and its SearchForUpdate
            // is true.
            if (searchForUpdateAttribute != null)
            {
                if (searchForUpdateAttribute.SearchForUpdate)
                {
                    // Create setup seearch for updates.
                    backgroundUpdate = new BackgroundWorker();
                    backgroundUpdate.DoWork +=
                        new DoWorkEventHandler(backgroundUpdate_DoWork);
                    backgroundUpdate.RunWorkerCompleted +=
                        new RunWorkerCompletedEventHandler(backgroundUpdate_RunWorkerCompleted);
                }
            }

            // Create setup seearch for video sites.
            if (solteVanVersion != SOLTEVANVERSION.SolteVanNotUsed)
            {
                // Created only when a video-sites version is in use; CheckVideoSitesAsync does
                // nothing while this stays null.
                backgroundVideoSites = new BackgroundWorker();
                backgroundVideoSites.DoWork +=
                    new DoWorkEventHandler(backgroundVideoSites_DoWork);
                backgroundVideoSites.RunWorkerCompleted +=
                    new RunWorkerCompletedEventHandler(backgroundVideoSites_RunWorkerCompleted);
            }

            // Look for update profiles attribute.
            AssemblyUpdateProfilesAttribute updateProfilesAttribute
                = (AssemblyUpdateProfilesAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(),
                typeof(AssemblyUpdateProfilesAttribute));
            // The profiles worker exists only when the attribute is present and its UpdateProfiles
            // is true; otherwise CheckProfilesAsync does nothing.
            if (updateProfilesAttribute != null)
            {
                if (updateProfilesAttribute.UpdateProfiles)
                {
                    // Create setup search for profiles.
                    backgroundProfiles = new BackgroundWorker();
                    backgroundProfiles.DoWork +=
                        new DoWorkEventHandler(backgroundProfiles_DoWork);
                    backgroundProfiles.RunWorkerCompleted +=
                        new RunWorkerCompletedEventHandler(backgroundProfiles_RunWorkerCompleted);
                }
            }

            // Register this instance, so that it is notified through RegistrationClosed
            // whenever a registration or subscription dialog has been closed.
            if (!appsToKeepUpdated.Contains(this))
            {
                // The list is new for every instance, so at this point it holds only this object,
                // and the Contains test always passes here.
                appsToKeepUpdated.Add(this);
            }
        }

        /// <summary>
        /// Constructor of ApplicationAssembly
        /// </summary>
        /// <param name="owner">Extern set owner as IntPtr => For AutoCAD applications</param>
        public EMApplicationAssembly(IntPtr owner, int demoDays, int trialDay)
            : this((Window)null, demoDays, trialDay)
        {
            // Override singleton.
            instance = this;

            // Override variables.
            intpOwner = owner;
        }

        /// <summary>
        /// For the Version4 and Version45 models this forwards to RegSys4. Every other model, NONE
        /// included, reports the feature as unavailable.
        /// </summary>
        public bool IsFeatureAvailable(string sFeature)
        {
            if (emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4 ||
                 emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                if (eM4RegistrationSystem.IsFeatureAvailable(sFeature))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the RegSys4 feature value for Version4 and Version45; every other model gets 0.
        /// </summary>
        public int GetFeatureInfo(string sFeature)
        {
            if (emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4 ||
                 emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                return eM4RegistrationSystem.GetFeatureInfo(sFeature);
            }
            else
            {
                return 0;   //There can be no rentals or others in Version 3
            }
        }

        /// <summary>
        /// Only RegSys4 keeps feature UIDs, so other models always get false.
        /// </summary>
        public bool IsFeatureUIDRegistered(string sFeatureName, string sFeatureUID)
        {
            if (emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4 ||
                 emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                if (eM4RegistrationSystem.IsFeatureUIDRegistered(sFeatureName, sFeatureUID))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns RegSys4's result for Version4 and Version45; other models get false without
        /// registering anything.
        /// </summary>
        public bool RegisterFeatureUID(string sFeatureName, string sFeatureUID)
        {
            if (emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4 ||
                 emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                if (eM4RegistrationSystem.RegisterFeatureUID(sFeatureName, sFeatureUID))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The named-feature methods below follow the same pattern: forward to RegSys4 for Version4
        /// and Version45, or return 0 or an empty string.
        /// </summary>
        public int GetNamedFeaturesAvailable(string sFeatureName)
        {
            if (emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4 ||
                 emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                return eM4RegistrationSystem.GetNamedFeaturesAvailable(sFeatureName);
            }
            else
            {
                return 0;   //There can be no rentals or others in Version 3
            }
        }

        /// <summary>
        /// For models without RegSys4 the empty string stands for "no values".
        /// </summary>
        public string GetNamedFeatureValues(string sFeatureName, string sTagValue)
        {
            if (emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4 ||
                 emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                return eM4RegistrationSystem.GetNamedFeatureValues(sFeatureName, sTagValue);
            }
            else
            {
                return "";   //There can be no rentals or others in Version 3
            }
        }

        public int GetNamedFeaturesTotal(string sFeatureName)
        {
            if (emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4 ||
                 emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                return eM4RegistrationSystem.GetNamedFeaturesTotal(sFeatureName);
            }
            else
            {
                return 0;   //There can be no rentals or others in Version 3
            }
        }

        /// <summary>
        /// The count and run methods below forward to RegSys4 for Version4 and Version45 and return
        /// 0 for every other model.
        /// </summary>
        public int GetFeatureCountTotal(string feature)
        {
            if (emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4 ||
                 emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                return eM4RegistrationSystem.GetFeatureCountTotal(feature);
            }
            else
            {
                return 0;   //There can be no rentals or others in Version 3
            }
        }

        public int GetFeatureCountAvailable(string feature)
        {
            if (emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4 ||
                 emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                return eM4RegistrationSystem.GetFeatureCountAvailable(feature);
            }
            else
            {
                return 0;   //There can be no rentals or others in Version 3
            }
        }

        /// <summary>
        /// The decrement methods return RegSys4's result unchanged; for other models nothing is
        /// decremented and 0 comes back.
        /// </summary>
        public int DecrementFeatureCount(string feature, int count)
        {
            if (emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4 ||
                 emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                return eM4RegistrationSystem.DecrementFeatureCount(feature, count);
            }
            else
            {
                return 0;   //There can be no rentals or others in Version 3
            }
        }

        public int GetFeatureRunsTotal(string feature)
        {
            if (emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4 ||
                 emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                return eM4RegistrationSystem.GetFeatureRunsTotal(feature);
            }
            else
            {
                return 0;   //There can be no rentals or others in Version 3
            }
        }

        public int GetFeatureRunsAvailable(string feature)
        {
            if (emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4 ||
                 emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                return eM4RegistrationSystem.GetFeatureRunsAvailable(feature);
            }
            else
            {
                return 0;   //There can be no rentals or others in Version 3
            }
        }

        /// <summary>
        /// Same pattern as DecrementFeatureCount, applied to the run counter.
        /// </summary>
        public int DecrementFeatureRuns(string feature, int count)
        {
            if (emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4 ||
                 emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                return eM4RegistrationSystem.DecrementFeatureRuns(feature, count);
            }
            else
            {
                return 0;   //There can be no rentals or others in Version 3
            }
        }

        /// <summary>
        /// Returns true when the application may run, and may open a modal dialog first. NONE
        /// passes at once. Version4/45 pick by RegSys4 state, and older models pick by RegState and
        /// update days.
        /// </summary>
        public bool CheckRegistration()
        {
            bool bRegistered = false;

            // NONE has no registration object, so it must return before either system object is
            // touched.
            if (emRegSysModel == EMREGSYSMODEL.EMRegSysModelNONE)
            {
                return true;
            }

            if (emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4 ||
                 emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                // Case 1: the subscription state has lapsed. The subscription dialog is shown, and
                // the result is true only if it closes with DialogResult true and the subscription is
                // active again (its Open/Create buttons also close it with true).
                if ((eM4RegistrationSystem.GetApplicationState() == RegSys4.ApplicationState.SUBSCRIPTION) &&
                    (!eM4RegistrationSystem.IsSubscriptionActive()))
                {
                    // Without a WPF owner the dialog is parented to intpOwner, which is
                    // IntPtr.Zero when the instance came from the Window constructor or from
                    // Instance.
                    if (windowOwner == null)
                    {
                        // This local regover hides the field of the same name, so dialogs opened
                        // here do not block ShowRegistrationDialog or ShowLicenseOverview.
                        EMSubscriptionDialog regover = new EMSubscriptionDialog(intpOwner, iDemoDays, iNoDemoDays, emRegSysModel, null);
                        // Both conditions must hold: a dialog closed with true while the
                        // subscription is still inactive still yields false.
                        if (regover.ShowDialog() == true && eM4RegistrationSystem.IsSubscriptionActive())
                        {
                            bRegistered = true;
                        }
                        // Listeners are notified whatever the dialog result, so handlers must
                        // re-read the registration state rather than assume success.
                        foreach (EMApplicationAssembly app in appsToKeepUpdated)
                        {
                            if (app.RegistrationClosed != null)
                            {
                                app.RegistrationClosed();
                            }
                        }
                    }
                    else
                    {
                        // Same flow as the handle branch, with the WPF window as owner.
                        EMSubscriptionDialog regover = new EMSubscriptionDialog(windowOwner, iDemoDays, iNoDemoDays, emRegSysModel, null);
                        if (regover.ShowDialog() == true && eM4RegistrationSystem.IsSubscriptionActive())
                        {
                            bRegistered = true;
                        }
                        foreach (EMApplicationAssembly app in appsToKeepUpdated)
                        {
                            if (app.RegistrationClosed != null)
                            {
                                app.RegistrationClosed();
                            }
                        }
                    }
                }
                else if ((eM4RegistrationSystem.GetApplicationState() != RegSys4.ApplicationState.FULL) &&
                    (eM4RegistrationSystem.GetApplicationState() != RegSys4.ApplicationState.PRESS) && 
                    (eM4RegistrationSystem.GetApplicationState() != RegSys4.ApplicationState.SUBSCRIPTION))
                {
                    // Any state other than FULL, PRESS and SUBSCRIPTION (for example UNREGISTERED)
                    // needs the registration dialog; here only its DialogResult decides the
                    // result.
                    if (windowOwner == null)
                    {
                        EMRegistrationDialog regover = new EMRegistrationDialog(intpOwner, iDemoDays, iNoDemoDays, emRegSysModel, null, true, false, "");
                        // Unlike the subscription case, RegSys4 state is not re-checked after the
                        // dialog closes.
                        if (regover.ShowDialog() == true)
                        {
                            bRegistered = true;
                        }
                        foreach (EMApplicationAssembly app in appsToKeepUpdated)
                        {
                            if (app.RegistrationClosed != null)
                            {
                                app.RegistrationClosed();
                            }
                        }
                    }
                    else
                    {
                        // Same as the handle branch; the null serial and empty message open the
                        // plain registration view.
                        EMRegistrationDialog regover = new EMRegistrationDialog(windowOwner, iDemoDays, iNoDemoDays, emRegSysModel, null, true, false, "");
                        if (regover.ShowDialog() == true)
                        {
                            bRegistered = true;
                        }
                        foreach (EMApplicationAssembly app in appsToKeepUpdated)
                        {
                            if (app.RegistrationClosed != null)
                            {
                                app.RegistrationClosed();
                            }
                        }
                    }
                }
                else
                {
                    // Reached for FULL, PRESS, and SUBSCRIPTION with an active subscription.
                    bRegistered = true;    //in all other cases there is a serial number and it's okay to run
                }
            }
            else if ((eMRegistrationSystem.RegState != RegSys.RegStates.VALID) || (eMRegistrationSystem.RemainingUpdateDays == 0))
            {
                // Older model: the dialog opens when the registration is not VALID or no update
                // days remain. For example, a VALID registration with RemainingUpdateDays 0 still
                // opens it.
                EMRegistrationDialog regover = null;
                if (windowOwner == null)
                {
                    regover = new EMRegistrationDialog(intpOwner, iDemoDays, iNoDemoDays, emRegSysModel, null, true, false, "");
                }
                else
                {
                    regover = new EMRegistrationDialog(windowOwner, iDemoDays, iNoDemoDays, emRegSysModel, null, true, false, "");
                }
                // Only the dialog result decides the return value; RegState is not read again
                // afterwards.
                if (regover.ShowDialog() == true)
                {
                    bRegistered = true;
                }
                // As in the Version4 branch, listeners are notified whether or not the dialog
                // returned true.
                foreach (EMApplicationAssembly app in appsToKeepUpdated)
                {
                    if (app.RegistrationClosed != null)
                    {
                        app.RegistrationClosed();
                    }
                }
            }
            else
            {
                // VALID with update days other than 0 runs without any dialog.
                bRegistered = true;
            }

            return bRegistered;
        }

        public void CheckUpgradeNotifier()
        {
            // Each notifier method reconfigures the shared RegistrationNotifier before its
            // request, so the notifier always receives this instance's day counts and model.
            RegistrationNotifier.Instance.Configure(iDemoDays, iNoDemoDays, emRegSysModel);
            RegistrationNotifier.Instance.RequestUpgradeNotifier();
            return;
        }

        public void CheckServiceNotifier()
        {
            // Same configure-then-request order as CheckUpgradeNotifier, for the service notifier.
            RegistrationNotifier.Instance.Configure(iDemoDays, iNoDemoDays, emRegSysModel);
            RegistrationNotifier.Instance.RequestServiceNotifier();
            return;
        }

        public void CheckPluginNotifier()
        {
            // Same configure-then-request order, for the plugin notifier.
            RegistrationNotifier.Instance.Configure(iDemoDays, iNoDemoDays, emRegSysModel);
            RegistrationNotifier.Instance.RequestPluginNotifier();
            return;
        }

        public IList<string> GetTeaserData()
        {
            // The view model is rebuilt on every call, so the teaser list is read fresh each time.
            LicenseOverviewViewModel xmlWorkUnit = new LicenseOverviewViewModel();
            IList<string> retTeaserInfo = new List<string>();

            // A null or empty teaser list yields an empty result list rather than null.
            if (xmlWorkUnit.Teasers != null)
            {
                if (xmlWorkUnit.Teasers.Count > 0)
                {
                    Random ran = new Random();
                    // Next(n) returns 0 to n-1, so with 3 teasers the index is 0, 1 or 2 and is
                    // always a valid position.
                    int index = ran.Next(xmlWorkUnit.Teasers.Count);
                    LicenseViewModel teaserData = xmlWorkUnit.Teasers[index];
                    // The result always holds either nothing or exactly two entries: the teaser
                    // name at index 0 and its buy link at index 1.
                    retTeaserInfo.Add(teaserData.Name);
                    retTeaserInfo.Add(teaserData.BuyLink);
                }
            }

            return retTeaserInfo;
        }

        /// <summary>
        /// Runs on the calling thread and may show a modal update dialog; it returns true only when
        /// that dialog closes with true.
        /// </summary>
        public bool CheckUpdateAsync()
        {
            // Only the older model can set this counter to 0; with the default of -1 the check
            // always continues.
            if (iRemainingUpdateDays == 0)
            {
                return false;
            }

            if (EMUpdateAvailable() == true)
            {
                return true;
            }

            return false;
        }

        private void backgroundUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        private void backgroundUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Compares the server's latest version with the first release in the local Changelog.xml.
        /// It shows the update dialog only when the server version is newer and the update link is
        /// an http or https URL.
        /// </summary>
        private bool EMUpdateAvailable()
        {
            string sLatestAvailableVersion, sUpdateUrl, sChangelogUrl;

            // Check for update information.
            if (emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4 ||
                 emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                // Both back ends supply the update information as an XML string through a method
                // of the same name.
                sUpdateInfo = eM4RegistrationSystem.GetUpdateInfoXML();
            }
            else
            {
                sUpdateInfo = eMRegistrationSystem.GetUpdateInfoXML();
            }

            // These stay null if parsing fails, which keeps the version check and the dialog from
            // running.
            sLatestAvailableVersion = null;
            sUpdateUrl = null;
            sChangelogUrl = null;
            try
            {
                // XPathSelectElement("Ubc") is relative to the root element, so it finds a Ubc
                // child of the root; the root itself is not matched.
                XElement xml = XElement.Parse(sUpdateInfo)
                    .XPathSelectElement("Ubc");
                if (xml != null)
                {
                    // Missing child elements become empty strings, which String.IsNullOrEmpty
                    // below treats the same as a parse failure.
                    sLatestAvailableVersion = (xml.Element("LatestAvailableVersion") != null) ? xml.Element("LatestAvailableVersion").Value : "";
                    // The link to the update is taken from the UpdatedVersion element.
                    sUpdateUrl = (xml.Element("UpdatedVersion") != null) ? xml.Element("UpdatedVersion").Value : "";
                    sChangelogUrl = (xml.Element("ChangelogUrl") != null) ? xml.Element("ChangelogUrl").Value : "";
                }
            }
            catch
            {
            }

            // Check application assembly information.
            string sLocalVersion = null;
            // Changelog.xml is looked up next to the running application's base directory, not in
            // the current working directory.
            string sChangelogPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Changelog.xml");
            try
            {
                System.Xml.XmlDocument oXmlDocument = new System.Xml.XmlDocument();
                oXmlDocument.Load(sChangelogPath);
                // Release[1] is XPath's first Release, so the newest release must come first in
                // the file for this comparison to use it.
                sLocalVersion = oXmlDocument.DocumentElement.SelectSingleNode("/Releases/Release[1]/Version").InnerText;
            }
            catch
            {
                // A missing file or element also ends up as null and disables the version check.
                sLocalVersion = null;
            }
            // Version check
            bool bAutoUpdate = false;
            // Both versions must be non-empty; otherwise bAutoUpdate stays false and no dialog
            // opens.
            if (!String.IsNullOrEmpty(sLatestAvailableVersion) && !String.IsNullOrEmpty(sLocalVersion))
            {
                // The local version is the first argument, so true means the local version is
                // older than the server's.
                bAutoUpdate = VersionCheck(sLocalVersion, sLatestAvailableVersion);
            }

            // Server-Update for an add_in is available:
            if (((!String.IsNullOrEmpty(sUpdateUrl) && (sUpdateUrl.StartsWith("http://") || sUpdateUrl.StartsWith("https://"))) && bAutoUpdate == true))
            {
                // The update dialog receives the parsed version and both links so it can show
                // them.
                if (windowOwner == null)
                {
                    EMUpdateDialog upD = new EMUpdateDialog(intpOwner, iDemoDays, iNoDemoDays, emRegSysModel, sLatestAvailableVersion, sUpdateUrl, sChangelogUrl);
                    // A dialog that closes with false or null falls through to the final return
                    // false.
                    if (upD.ShowDialog() == true)
                    {
                        return true;
                    }
                }
                else
                {
                    EMUpdateDialog upD = new EMUpdateDialog(windowOwner, iDemoDays, iNoDemoDays, emRegSysModel, sLatestAvailableVersion, sUpdateUrl, sChangelogUrl);
                    if (upD.ShowDialog() == true)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private bool VersionCheck(string value1, string value2)
        {
            bool retVal = false;

            // Check value1 against value 2.
            if (value1 == null || value2 == null)
            {
                // A null version makes no update signal rather than throwing inside
                // VersionTranslation.
                return false;
            }

            // Check value1 against value 2.
            int iMajorLocal = 0;
            int iMinorLocal = 0;
            int iBuildLocal = 0;
            int iRevisionLocal = 0;
            // The ...Local variables hold the parts of value1 and the ...Server ones hold value2.
            VersionTranslation(value1, out iMajorLocal, out iMinorLocal, out iBuildLocal, out iRevisionLocal);

            int iMajorServer = 0;
            int iMinorServer = 0;
            int iBuildServer = 0;
            int iRevisionServer = 0;
            VersionTranslation(value2, out iMajorServer, out iMinorServer, out iBuildServer, out iRevisionServer);

            // Parts are compared in order from major down to revision, and a lower part counts
            // only when all higher parts are equal.
            if (// value1 is older than value2.
                (((iMajorLocal < iMajorServer) ||
                  (iMajorLocal == iMajorServer && iMinorLocal < iMinorServer) ||
                  (iMajorLocal == iMajorServer && iMinorLocal == iMinorServer && iBuildLocal < iBuildServer) ||
                  (iMajorLocal == iMajorServer && iMinorLocal == iMinorServer && iBuildLocal == iBuildServer && iRevisionLocal < iRevisionServer))))
            {
                // Signal update for add_in.
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Splits at both ',' and '.', so "2,10,3" and "2.10.3" both give 2, 10, 3 and revision 0;
        /// any fifth part is ignored.
        /// </summary>
        private void VersionTranslation(string version, out int major, out int minor, out int build, out int revision)
        {
            major = 0; minor = 0; build = 0; revision = 0;
            // iCount is the 1-based index of the current part; each separator moves it on and
            // clears the digit buffer.
            int iCount = 1;
            int j = 0;

            String sVersionNumber = null;

            // Loop over all characacters in identifier.
            for (int i = 0; i < version.Length; ++i)
            {
                // Check whether we reached the end of the identifier part.
                if ((version[i] == ',') ||
                    (version[i] == '.'))
                {
                    // A separator starts a new part; two separators in a row leave the skipped
                    // part at 0.
                    iCount++;
                    j = 0;
                    sVersionNumber = null;
                }
                else
                {
                    if (iCount == 1)
                    {
                        sVersionNumber += version[i].ToString();
                        // The value is reparsed after every character. For "10" the first digit
                        // gives 1 and the second gives 10, so the final value is the whole part.
                        major = Convert.ToInt32(sVersionNumber, 10);

                    }
                    if (iCount == 2)
                    {
                        sVersionNumber += version[i].ToString();
                        minor = Convert.ToInt32(sVersionNumber, 10);

                    }
                    if (iCount == 3)
                    {
                        sVersionNumber += version[i].ToString();
                        build = Convert.ToInt32(sVersionNumber, 10);

                    }
                    // Only four parts are read; with iCount above 4 the characters are skipped.
                    if (iCount == 4)
                    {
                        sVersionNumber += version[i].ToString();
                        revision = Convert.ToInt32(sVersionNumber, 10);

                    }
                    j++;
                }
            }
        }

        /// <summary>
        /// Returns at once; the dialog, if any, opens later from the worker's completion handler.
        /// </summary>
        public void CheckVideoSitesAsync()
        {
            // Only the older model can set the counter to 0, which skips the check entirely.
            if (iRemainingUpdateDays == 0)
            {
                return;
            }

            // A call while the worker is still busy is ignored rather than queued, and nothing
            // runs when the worker was never created.
            if (backgroundVideoSites != null &&
                !backgroundVideoSites.IsBusy)
            {
                // Run in background.
                backgroundVideoSites.RunWorkerAsync(SolteVanVersion);
            }
            return;
        }

        private void backgroundVideoSites_DoWork(object sender, DoWorkEventArgs e)
        {
            // Version1 is used when no argument was passed; CheckVideoSitesAsync always passes
            // SolteVanVersion.
            SOLTEVANVERSION req = SOLTEVANVERSION.SolteVanVersion1;

            if (e.Argument != null)
            {
                req = (SOLTEVANVERSION)e.Argument;
            }

            // Only sServerVersion leaves the worker, set to null when the version check fails.
            VideoSitesVersion videoSitesVersion = new VideoSitesVersion(req);
            // Runs on a thread-pool thread, so nothing here may touch WPF objects; only the string
            // field is handed to the completion handler.
            if (videoSitesVersion.VersionCheck())
            {
                sServerVersion = videoSitesVersion.sServerVersion;
            }
            else
            {
                sServerVersion = null;
            }

            return;
        }

        /// <summary>
        /// A BackgroundWorker raises RunWorkerCompleted on the synchronization context that was
        /// current when the worker was started, so the dialog can be shown here.
        /// </summary>
        private void backgroundVideoSites_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Check whether background task was cancelled.
            if (e.Cancelled)
                return;

            EMVideoSitesAvailable();

            return;
        }

        private void EMVideoSitesAvailable()
        {
            // A null server version (failed check) means no dialog; any non-null version opens the
            // dialog.
            if (sServerVersion != null)
            {
                // Always uses windowOwner, even when it is null and a native owner handle exists.
                EMVideoSitesDialog videoSitesDialog = new EMVideoSitesDialog(windowOwner, iDemoDays, iNoDemoDays, solteVanVersion);
                videoSitesDialog.ShowDialog();
            }
        }

        /// <summary>
        /// Same guards as CheckVideoSitesAsync: the zero update-days test, the worker existing and
        /// not being busy.
        /// </summary>
        public void CheckProfilesAsync()
        {
            if (iRemainingUpdateDays == 0)
            {
                return;
            }

            if (backgroundProfiles != null &&
                !backgroundProfiles.IsBusy)
            {
                // Run in background.
                backgroundProfiles.RunWorkerAsync();
            }
            return;
        }

        /// <summary>
        /// Reads the server path, user and password from the registry and lists the server
        /// directory over FTP, storing the listing text in sProfiles.
        /// </summary>
        private void backgroundProfiles_DoWork(object sender, DoWorkEventArgs e)
        {
            // The AppHelper lookup is passed both the LocalMachine and CurrentUser hives.
            string sFtpPath = AppHelper.Instance.GetRegistryString("", "UpdateServer", null, Registry.LocalMachine, Registry.CurrentUser);
            string sFtpUser = AppHelper.Instance.GetRegistryString("", "UpdateUser", null, Registry.LocalMachine, Registry.CurrentUser);
            string sFtpPwd = AppHelper.Instance.GetRegistryString("", "UpdatePwd", null, Registry.LocalMachine, Registry.CurrentUser);

            string directory = sFtpPath;
            // Trailing slashes are all stripped, so a path ending in "//" ends up with none.
            while (directory.EndsWith(@"/"))
            {
                directory = directory.Remove(directory.LastIndexOf(@"/"));
            }
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(directory);
            request.Credentials = new NetworkCredential(sFtpUser, sFtpPwd);
            // ListDirectory returns the entry names separated by line breaks.
            request.Method = WebRequestMethods.Ftp.ListDirectory;

            String result = null;
            try
            {
                // Any error from the request or the read is caught below, leaving result null.
                FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                Stream responseStream = response.GetResponseStream();
                StreamReader reader = new StreamReader(responseStream);
                result = reader.ReadToEnd();
                reader.Close();
                response.Close();
            }
            catch
            {
            }

            // Null here makes the completion handler skip the prefix step and ProfilesAvailable
            // show no dialog.
            sProfiles = result;
        }

        /// <summary>
        /// Turns the raw listing into the server directory followed by the listing, then calls
        /// ProfilesAvailable. An empty but non-null listing skips the prefix yet still opens the
        /// dialog.
        /// </summary>
        private void backgroundProfiles_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (sProfiles != null && sProfiles.Length >= 1)
            {
                // Removes one leading CR LF pair, if present.
                if (sProfiles.StartsWith("\r\n"))
                {
                    sProfiles = sProfiles.Remove(0, 2);
                }
                // Removes one trailing CR LF pair; line breaks inside the listing are kept.
                if (sProfiles.EndsWith("\r\n"))
                {
                    sProfiles = sProfiles.Remove(sProfiles.LastIndexOf("\r\n"), 2);
                }
                // The same three registry values are read again here, then passed through
                // Encryption.DecryptString.
                string sFtpPath = AppHelper.Instance.GetRegistryString("", "UpdateServer", null, Registry.LocalMachine, Registry.CurrentUser);
                string sFtpUser = AppHelper.Instance.GetRegistryString("", "UpdateUser", null, Registry.LocalMachine, Registry.CurrentUser);
                string sFtpPwd = AppHelper.Instance.GetRegistryString("", "UpdatePwd", null, Registry.LocalMachine, Registry.CurrentUser);

                try
                {
                    // All three values are decrypted with the same fixed string as the key.
                    string mFtpPath = Encryption.DecryptString(sFtpPath, "Ralbevel Media GmbH");
                    string mFtpUser = Encryption.DecryptString(sFtpUser, "Ralbevel Media GmbH");
                    string mFtpPwd = Encryption.DecryptString(sFtpPwd, "Ralbevel Media GmbH");

                    sFtpPath = mFtpPath;
                    sFtpUser = mFtpUser;
                    sFtpPwd = mFtpPwd;
                }
                catch
                {

                }

                string directory = sFtpPath;
                // Ensures exactly one slash between the directory and the listing; a path that
                // already ends in "/" is used unchanged.
                if (!sFtpPath.EndsWith("/"))
                {
                    directory = sFtpPath + "/";
                }

                // For a directory "profiles" and a listing "\r\na.xml\r\n", sProfiles becomes
                // "profiles/a.xml".
                sProfiles = directory + sProfiles;
            }
            ProfilesAvailable();
        }

        private void ProfilesAvailable()
        {
            // Any non-null sProfiles opens the dialog, including an empty one.
            if (sProfiles != null)
            {
                EMProfilesDialog profilesDialog = new EMProfilesDialog(windowOwner, iDemoDays, iNoDemoDays);
                profilesDialog.ShowDialog();
            }
        }

        /// <summary>
        /// The subscription methods below call RegSys4 directly, so they require the Version4 or
        /// Version45 model; for other models eM4RegistrationSystem is null.
        /// </summary>
        public int GetSubscriptionQuantityAvailable()
        {
            return eM4RegistrationSystem.GetSubscriptionQuantityAvailable();
        }

        public int GetSubscriptionQuantityTotal()
        {
            return eM4RegistrationSystem.GetSubscriptionQuantityTotal();
        }

        public bool RegisterSubscriptionFeature(string number, string name)
        {
            // Forwards to RegisterSubscriptionQuantity; the public name differs from the RegSys4
            // method it calls.
            return eM4RegistrationSystem.RegisterSubscriptionQuantity(number, name);
        }

        public bool IsSubscriptionQuantityRemovable(string number)
        {
            return eM4RegistrationSystem.IsSubscriptionQuantityRemovable(number);
        }

        public bool IsSubscriptionQuantityExisting(string number)
        {
            return eM4RegistrationSystem.IsSubscriptionQuantityExisting(number);
        }

        public string GetSubscriptionQuantityFeatures()
        {
            return eM4RegistrationSystem.GetSubscriptionQuantityFeatures();
        }

        public string GetSubscriptionQuantityFeatureNumbers()
        {
            // Forwards to GetSubscriptionQuantityNumbers under a different public name.
            return eM4RegistrationSystem.GetSubscriptionQuantityNumbers();
        }

        /// <summary>
        /// Opens the upgrade dialog modally, with no day counts or model; RegistrationClosed is not
        /// raised afterwards.
        /// </summary>
        public void ShowUpgradeDialog()
        {
            if (windowOwner == null)
            {
                EMUpgradeDialog upgover = new EMUpgradeDialog(intpOwner);
                upgover.ShowDialog();
            }
            else
            {
                EMUpgradeDialog upgover = new EMUpgradeDialog(windowOwner);
                upgover.ShowDialog();
            }
        }

        /// <summary>
        /// The regover field acts as a re-entry guard: while a registration or license overview
        /// dialog from this instance is open, a further call returns without opening another.
        /// </summary>
        public void ShowRegistrationDialog()
        {
            // Check whether registration dialog is open.
            if (regover != null)
            {
                return;
            }

            if (windowOwner == null)
            {
                regover = new EMRegistrationDialog(intpOwner, iDemoDays, iNoDemoDays, emRegSysModel, null, true, false, "");
                // Registration_Closed clears the field when the window closes, so the guard is
                // lifted again before ShowDialog returns.
                regover.Closed += new EventHandler(Registration_Closed);
                regover.ShowDialog();
                // Listeners are notified after the modal dialog has closed, whatever its result.
                foreach (EMApplicationAssembly app in appsToKeepUpdated)
                {
                    if (app.RegistrationClosed != null)
                    {
                        app.RegistrationClosed();
                    }
                }
            }
            else
            {
                // Same sequence with the WPF window as owner.
                regover = new EMRegistrationDialog(windowOwner, iDemoDays, iNoDemoDays, emRegSysModel, null, true, false, "");
                regover.Closed += new EventHandler(Registration_Closed);
                regover.ShowDialog();
                foreach (EMApplicationAssembly app in appsToKeepUpdated)
                {
                    if (app.RegistrationClosed != null)
                    {
                        app.RegistrationClosed();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the same registration dialog in its license-overview form, with the extra message
        /// passed through.
        /// </summary>
        public void ShowLicenseOverview(string sAdditionalMessage = null)
        {
            // Check whether registration dialog is open.
            if (regover != null)
            {
                return;
            }

            if (windowOwner == null)
            {
                // The seventh argument is true here but false in ShowRegistrationDialog, which is
                // the only difference between the two dialogs besides the message.
                regover = new EMRegistrationDialog(intpOwner, iDemoDays, iNoDemoDays, emRegSysModel, null, true, true, sAdditionalMessage);
                // LicenseOverview_Closed clears the shared regover field, so this dialog and the
                // registration dialog block each other.
                regover.Closed += new EventHandler(LicenseOverview_Closed);
                regover.ShowDialog();
                foreach (EMApplicationAssembly app in appsToKeepUpdated)
                {
                    if (app.RegistrationClosed != null)
                    {
                        app.RegistrationClosed();
                    }
                }
            }
            else
            {
                regover = new EMRegistrationDialog(windowOwner, iDemoDays, iNoDemoDays, emRegSysModel, null, true, true, sAdditionalMessage);
                regover.Closed += new EventHandler(LicenseOverview_Closed);
                regover.ShowDialog();
                foreach (EMApplicationAssembly app in appsToKeepUpdated)
                {
                    if (app.RegistrationClosed != null)
                    {
                        app.RegistrationClosed();
                    }
                }
            }
        }

        public void ShowSubscriptionDialog()
        {
            // This instance is passed to the dialog, whereas CheckRegistration passes null for the
            // same argument.
            if (windowOwner == null)
            {
                EMSubscriptionDialog subscriptionDialog = new EMSubscriptionDialog(intpOwner, iDemoDays, iNoDemoDays, emRegSysModel, this);
                subscriptionDialog.ShowDialog();
            }
            else
            {
                EMSubscriptionDialog subscriptionDialog = new EMSubscriptionDialog(windowOwner, iDemoDays, iNoDemoDays, emRegSysModel, this);
                subscriptionDialog.ShowDialog();
            }

            // Listeners are notified once, after the dialog has closed, for either owner.
            foreach (EMApplicationAssembly app in appsToKeepUpdated)
            {
                if (app.RegistrationClosed != null)
                {
                    app.RegistrationClosed();
                }
            }
        }

        /// <summary>
        /// Opens the e-mail registration dialog first; only if it closes with true does a
        /// registration dialog follow, prefilled with the serial the e-mail dialog returns.
        /// </summary>
        public void ShowEmailRegistrationDialog(string message)
        {
            EMRegistrationEmailDialog emailover;
            // Stays null only if ShowDialog is never reached; otherwise it holds the dialog
            // result.
            bool? bSuc = null;

            if (windowOwner == null)
            {
                emailover = new EMRegistrationEmailDialog(intpOwner, emRegSysModel, message, true);
                bSuc = emailover.ShowDialog();
            }
            else
            {
                emailover = new EMRegistrationEmailDialog(windowOwner, emRegSysModel, message, true);
                bSuc = emailover.ShowDialog();
            }

            // The three tests reduce to bSuc == true: a false or null result skips the
            // registration dialog.
            if (bSuc != false && bSuc != null && bSuc == true)
            {
                if (windowOwner == null)
                {
                    // SERIAL is read from the e-mail dialog after it has closed and is passed as
                    // the serial argument.
                    EMRegistrationDialog reg = new EMRegistrationDialog(intpOwner, iDemoDays, iNoDemoDays, emRegSysModel, emailover.SERIAL, true, false, "");
                    reg.ShowDialog();
                }
                else
                {
                    EMRegistrationDialog reg = new EMRegistrationDialog(windowOwner, iDemoDays, iNoDemoDays, emRegSysModel, emailover.SERIAL, true, false, "");
                    reg.ShowDialog();
                }
            }

            // Listeners are notified even when the e-mail dialog was cancelled.
            foreach (EMApplicationAssembly app in appsToKeepUpdated)
            {
                if (app.RegistrationClosed != null)
                {
                    app.RegistrationClosed();
                }
            }
        }

        /// <summary>
        /// Replaces every placeholder of the form [=Method:Parameter] in the given text
        /// with the result of the named registration system method.
        /// </summary>
        public object CallEmRegSysReflection(string value)
        {
            // A null input is returned as null; any other input comes back as a string.
            if (value != null)
            {
                string sInfo = value;
                // Each placeholder needs word characters on both sides of the colon, such as
                // [=GetFeatureInfo:Pro]; spaces, dots or quotes inside prevent a match.
                MatchCollection mc = Regex.Matches(sInfo, @"\[=[\w]{1,}:[\w]{1,}\]");
                // Regex.Matches never returns null, so this test always passes; an empty
                // collection simply skips the loop.
                if (mc != null)
                {
                    for (int i = 0; i < mc.Count; i++)
                    {
                        // For [=GetFeatureInfo:Pro] this gives "GetFeatureInfo:Pro".
                        string name = mc[i].Value.Replace("[=","").Replace("]","");
                        // The lookahead takes the text before the colon, here "GetFeatureInfo".
                        string prop = Regex.Match(name, @"^([\w])*(?=:)").Value.Replace(":", "");
                        // The lookbehind takes the text after the colon, here "Pro"; the quote
                        // removal cannot change anything, since the match pattern admits no
                        // quotes.
                        string param = Regex.Match(name, @"(?<=:).*$").Value.Replace(":", "").Replace("\"","").Replace("\"", "");
                        object result = null;
                        if (emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4 || emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion45)
                        {
                            // The named method is looked up by name alone and called with one
                            // string argument, so it must be a single public method on RegSys4
                            // with one parameter that accepts a string.
                            result = eM4RegistrationSystem.GetType().GetMethod(prop).Invoke(eM4RegistrationSystem, new object[] { param });
                        }
                        else
                        {
                            // The same lookup runs against the older RegSys object for every other
                            // model, including NONE, whose registration object is null.
                            result = eMRegistrationSystem.GetType().GetMethod(prop).Invoke(eMRegistrationSystem, new object[] { param });
                        }
                        // A null result leaves the placeholder text in place.
                        if (result != null)
                        {
                            //Replace match with result
                            sInfo = sInfo.Replace(mc[i].Value, result.ToString());
                        }

                    }
                }
                return sInfo;
            }
            return value;
        }

        /// <summary>
        /// Opens the update dialog directly with no version or links, unlike EMUpdateAvailable,
        /// which passes the parsed server data.
        /// </summary>
        public void ShowUpdateDialog()
        {
            if (windowOwner == null)
            {
                EMUpdateDialog upD = new EMUpdateDialog(intpOwner, iDemoDays, iNoDemoDays, emRegSysModel, null, null, null);
                upD.ShowDialog();
            }
            else
            {
                EMUpdateDialog upD = new EMUpdateDialog(windowOwner, iDemoDays, iNoDemoDays, emRegSysModel, null, null, null);
                upD.ShowDialog();
            }
        }

        /// <summary>
        /// Shows every section of the about dialog; ShowAboutDialogEx can hide some of them.
        /// </summary>
        public void ShowAboutDialog()
        {
            if (windowOwner == null)
            {
                EMAboutDialog abtD = new EMAboutDialog(intpOwner, iDemoDays, iNoDemoDays, emRegSysModel, solteVanVersion);
                abtD.ShowDialog();
            }
            else
            {
                EMAboutDialog abtD = new EMAboutDialog(windowOwner, iDemoDays, iNoDemoDays, emRegSysModel, solteVanVersion);
                abtD.ShowDialog();
            }
        }

        /// <summary>
        /// Each false flag collapses the matching panel before the dialog is shown; true leaves the
        /// panel as the dialog defines it.
        /// </summary>
        public void ShowAboutDialogEx(bool showPortalParser, bool showLICENSEKey, bool showLICENSEDate)
        {
            if (windowOwner == null)
            {
                EMAboutDialog abtD = new EMAboutDialog(intpOwner, iDemoDays, iNoDemoDays, emRegSysModel, solteVanVersion);
                if (showPortalParser == false)
                    abtD.panelParser.Visibility = Visibility.Collapsed;
                if (showLICENSEKey == false)
                    abtD.panelSerial.Visibility = Visibility.Collapsed;
                if (showLICENSEDate == false)
                    abtD.panelDate.Visibility = Visibility.Collapsed;
                abtD.ShowDialog();
            }
            else
            {
                EMAboutDialog abtD = new EMAboutDialog(windowOwner, iDemoDays, iNoDemoDays, emRegSysModel, solteVanVersion);
                if (showPortalParser == false)
                    abtD.panelParser.Visibility = Visibility.Collapsed;
                if (showLICENSEKey == false)
                    abtD.panelSerial.Visibility = Visibility.Collapsed;
                if (showLICENSEDate == false)
                    abtD.panelDate.Visibility = Visibility.Collapsed;
                abtD.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the video-sites dialog immediately, without the server version check that
        /// CheckVideoSitesAsync runs first.
        /// </summary>
        public void ShowVideoSitesDialog()
        {
            if (windowOwner == null)
            {
                EMVideoSitesDialog vidD = new EMVideoSitesDialog(intpOwner, iDemoDays, iNoDemoDays, solteVanVersion);
                vidD.ShowDialog();
            }
            else
            {
                EMVideoSitesDialog vidD = new EMVideoSitesDialog(windowOwner, iDemoDays, iNoDemoDays, solteVanVersion);
                vidD.ShowDialog();
            }
        }

        /// <summary>
        /// Always passes windowOwner, which may be null; there is no native-handle branch here.
        /// </summary>
        public void ShowProfilesDialog()
        {
            EMProfilesDialog profilesDialog = new EMProfilesDialog(windowOwner, iDemoDays, iNoDemoDays);
            profilesDialog.ShowDialog();
        }

        /// <summary>
        /// Each button has its own bit, so buttons combine with |; ButtonYes | ButtonNo is 3, and
        /// ButtonOk | ButtonCancel is 12.
        /// </summary>
        [Flags]
        public enum EMMessageDialogButtons
        {
            None = 0,
            ButtonYes = 0x00000001,
            ButtonNo = 0x00000002,
            ButtonOk = 0x00000004,
            ButtonCancel = 0x00000008,
            ButtonApply = 0x00000010
        }

        /// <summary>
        /// Several names share one value (Error, Stop and Hand are all 16), matching the numbers of
        /// the same-named WPF MessageBoxImage members.
        /// </summary>
        [Flags]
        public enum EMMessageBoxImage
        {
            None = 0,
            Error = 16, // 0x00000010
            Exclamation = 48, // 0x00000030
            Question = 32, // 0x00000020
            Information = 64, // 0x00000040
            Stop = 16, // 0x00000010
            Warning = 48, // 0x00000030
            Hand = 16, // 0x00000010
            Asterisk = 64, // 0x00000040
        }

        /// <summary>
        /// Returns the dialog's nullable result unchanged; which buttons produce true, false or
        /// null is up to EMMessageDialog.
        /// </summary>
        public bool? ShowMessageDialog(string message, EMMessageDialogButtons buttonflags, EMMessageBoxImage messageBoxImage = EMMessageBoxImage.Information)
        {
            if (windowOwner == null)
            {
                EMMessageDialog msgD = new EMMessageDialog(intpOwner, message, buttonflags, messageBoxImage);
                return msgD.ShowDialog();
            }
            else
            {
                EMMessageDialog msgD = new EMMessageDialog(windowOwner, message, buttonflags, messageBoxImage);
                return msgD.ShowDialog();
            }
        }

        /// <summary>
        /// async void cannot be awaited, so the caller continues before the scan finishes; the scan
        /// string is discarded.
        /// </summary>
        public async void ExecuteDriverScan()
        {
            // Only the Version4 and Version45 models assign eM4RegistrationSystem, so other models
            // do nothing here.
            if (eM4RegistrationSystem != null)
            {
                await Task.Run(() => { this.GetLocalDriverInfoAsync(); });
            }
        }

        /// <summary>
        /// Gates on the RegSys4 object being present rather than on emRegSysModel, and widens the
        /// int feature value to double.
        /// </summary>
        public Double GetFeature(string feature)
        {
            if (eM4RegistrationSystem != null)
            {
                return eM4RegistrationSystem.GetFeatureInfo(feature);
            }

            return 0.0;
        }

        /// <summary>
        /// Reads FeatureFlags from the older RegSys only; Version4, Version45 and NONE get 0.0.
        /// </summary>
        public Double GetFeatureFlags()
        {
            if (eMRegistrationSystem != null)
            {
                return eMRegistrationSystem.FeatureFlags;
            }

            return 0.0;
        }

        /// <summary>
        /// UNREGISTERED is the answer whenever the older registration object is absent, including
        /// for the Version4 models.
        /// </summary>
        public RegSys.RegStates GetRegistrationState()
        {
            if (eMRegistrationSystem != null)
            {
                return eMRegistrationSystem.RegState;
            }

            return RegSys.RegStates.UNREGISTERED;
        }

        /// <summary>
        /// UNREGISTERED is the answer whenever no RegSys4 object exists, which covers the older
        /// models and NONE.
        /// </summary>
        public RegSys4.ApplicationState GetRegistrationAppState()
        {
            if (eM4RegistrationSystem != null)
            {
                return eM4RegistrationSystem.GetApplicationState();
            }

            return RegSys4.ApplicationState.UNREGISTERED;
        }

        private void Registration_Closed(object sender, EventArgs e)
        {
            // Lifts the re-entry guard used by ShowRegistrationDialog and ShowLicenseOverview.
            regover = null;
        }

        private void LicenseOverview_Closed(object sender, EventArgs e)
        {
            // Clears the same shared field as Registration_Closed.
            regover = null;
        }

        private string GetLocalDriverInfoAsync()
        {
            // Called only from ExecuteDriverScan, which has already checked eM4RegistrationSystem
            // for null.
            return eM4RegistrationSystem.GetLocalDriverInfoAsync();
        }
    }
}
