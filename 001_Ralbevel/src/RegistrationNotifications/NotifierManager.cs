/*
 * Fetches upgrade, service and plugin notifier results on a background thread from one of two
 * registration systems, chosen by RegSysModel. The Check methods pick the NotifierType enum that
 * matches RegSysModel and pass it to RequestNotifier. RequestNotifier either starts the single
 * BackgroundWorker at once or queues the type while the worker is busy. Worker_DoWork asks the
 * matching registration singleton for the result. Worker_RunWorkerCompleted hands recognised
 * string results to UrlLauncher and then starts the next queued type. Initialize sets RegSysModel,
 * so the Check methods and Worker_DoWork only agree on the system when it stays unchanged between
 * request and run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Collections;
using System.Xml.Serialization;
using Ralbevel.Registration.RegSys4;
using Ralbevel.Registration.RegSys;
using Microsoft.Win32;
using Ralbevel.ApplicationUtils;
using Ralbevel.Registration.EMRegSys4Model;
using Ralbevel.Logger;
using Ralbevel.Registration.EMRegSys4ModelV4;

namespace RegistrationNotifications
{
    internal partial class NotifierManager
    {
        /// <summary>
        /// One worker runs every notifier request, so only one request runs at a time and later
        /// ones wait in _pendingRequests.
        /// </summary>
        private BackgroundWorker _worker;

        /// <summary>
        /// Each type appears here at most once, because RequestNotifier checks Contains before
        /// Enqueue; each completed run removes one entry.
        /// </summary>
        private Queue _pendingRequests;

        /// <summary>
        /// InitializeRuntime runs before the single instance is built, and the private constructor
        /// calls it again.
        /// </summary>
        static NotifierManager()
        {
            InitializeRuntime();
            Instance = new NotifierManager();
        }

        /// <summary>
        /// The field is typed as Object, so callers need a cast to NotifierManager to reach its
        /// members.
        /// </summary>
        public static readonly Object Instance;
        /// <summary>
        /// EMRegSysModelVersion4 selects RegSys4; any other value selects RegSys, in both the Check
        /// methods and Worker_DoWork.
        /// </summary>
        public EMREGSYSMODEL RegSysModel;
        private int _firstParameter;
        private int _secondParameter;

        /// <summary>
        /// Stores the model and the two parameters and always returns true; it starts no request.
        /// </summary>
        public bool Initialize(int firstParameter,
            int secondParameter,
            EMREGSYSMODEL model)
        {
            RegSysModel = model;
            _firstParameter = firstParameter;
            _secondParameter = secondParameter;
            return true;
        }

        /// <summary>
        /// Runs on the worker thread with the boxed NotifierType given to RunWorkerAsync; a value
        /// outside the three cases leaves e.Result null.
        /// </summary>
        private void Worker_DoWork(object sender,
            DoWorkEventArgs e)
        {
            if (
               RegSysModel ==
               Ralbevel.ApplicationUtils.
               EMREGSYSMODEL.EMRegSysModelVersion4)
            {
                try
                {
                    // RegSys4 results come from method calls, while the RegSys branch below reads
                    // Url properties.
                    Ralbevel.Registration.RegSys4.RegSys4.NotifierType type =
                        (Ralbevel.Registration.RegSys4.
                        RegSys4.NotifierType)(e.Argument);

                    switch (type)
                    {
                        case Ralbevel.Registration.RegSys4.
                            RegSys4.NotifierType.UPGRADE:
                            e.Result = Ralbevel.Registration.RegSys4.RegSys4.Instance.GetUpgradeNotifier();
                            break;
                        case Ralbevel.Registration.RegSys4.
                            RegSys4.NotifierType.SERVICE:
                            e.Result = Ralbevel.Registration.RegSys4.RegSys4.Instance.GetServiceNotifier();
                            break;
                        case Ralbevel.Registration.RegSys4.
                            RegSys4.NotifierType.PLUGIN:
                            e.Result = Ralbevel.Registration.RegSys4.RegSys4.Instance.GetPluginNotifier();
                            break;
                    }
                }
                catch (Ralbevel.Registration.RegSys4.RegSys4Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.Message);
                    // An empty result makes Worker_RunWorkerCompleted skip UrlLauncher, yet it
                    // still goes on to start the next queued request.
                    e.Result = "";
                }
            }
            else
            {
                try
                {
                    // Unlike the RegSys4 branch, which catches only RegSys4Exception, this branch
                    // catches every exception, so its failures never reach e.Error.
                    Ralbevel.Registration.RegSys.RegSys.NotifierType type =
                        (Ralbevel.Registration.RegSys.RegSys.
                        NotifierType)(e.Argument);

                    switch (type)
                    {
                        case Ralbevel.Registration.RegSys.RegSys.NotifierType.
                            SERVICE:
                            e.Result = Ralbevel.Registration.RegSys.RegSys.Instance.ServiceNotifierUrl;
                            break;
                        case Ralbevel.Registration.RegSys.RegSys.NotifierType.
                            UPGRADE:
                            e.Result = Ralbevel.Registration.RegSys.RegSys.Instance.UpgradeNotifierUrl;
                            break;
                        case Ralbevel.Registration.RegSys.RegSys.NotifierType.
                            PLUGIN:
                            e.Result = Ralbevel.Registration.RegSys.RegSys.Instance.PluginNotifierUrl;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.Message);
                    e.Result = "";
                }
            }
        }

        /// <summary>
        /// Each Check method passes the enum of the selected system, so the type matches the branch
        /// Worker_DoWork takes.
        /// </summary>
        public void CheckServiceNotifier()
        {
            if (
               RegSysModel !=
               Ralbevel.ApplicationUtils.EMREGSYSMODEL.
               EMRegSysModelVersion4)
            {
                RequestNotifier(
                    Ralbevel.Registration.RegSys.RegSys.NotifierType.
                    SERVICE);
            }
            else
            {
                RequestNotifier(
                    Ralbevel.Registration.RegSys4.
                    RegSys4.NotifierType.SERVICE);
            }
        }

        /// <summary>
        /// Same selection as CheckServiceNotifier, for the upgrade notifier.
        /// </summary>
        public void CheckUpgradeNotifier()
        {
            if (
               RegSysModel !=
               Ralbevel.ApplicationUtils.EMREGSYSMODEL.
               EMRegSysModelVersion4)
            {
                RequestNotifier(
                    Ralbevel.Registration.RegSys.RegSys.NotifierType.
                    UPGRADE);
            }
            else
            {
                RequestNotifier(
                    Ralbevel.Registration.RegSys4.
                    RegSys4.NotifierType.UPGRADE);
            }
        }

        /// <summary>
        /// Same selection as CheckServiceNotifier, for the plugin notifier.
        /// </summary>
        public void CheckPluginNotifier()
        {
            if (
               RegSysModel !=
               Ralbevel.ApplicationUtils.EMREGSYSMODEL.
               EMRegSysModelVersion4)
            {
                RequestNotifier(
                    Ralbevel.Registration.RegSys.RegSys.NotifierType.
                    PLUGIN);
            }
            else
            {
                RequestNotifier(
                    Ralbevel.Registration.RegSys4.
                    RegSys4.NotifierType.PLUGIN);
            }
        }

        /// <summary>
        /// Called after each worker run; exceptions that escaped Worker_DoWork arrive here as
        /// e.Error and are only traced.
        /// </summary>
        private void Worker_RunWorkerCompleted(
            object sender,
            RunWorkerCompletedEventArgs e)
        {
            string result;

            if (e == null)
            {
                return;
            }
            if (
               e.Error != null)
            {
                System.Diagnostics.Trace.WriteLine(e.Error.Message);
            }
            else
            {
                result = e.Result as string;
                // The as cast gives null for a non-string result, so null, empty and non-string
                // results are all dropped without a trace.
                if (
                   string.IsNullOrEmpty(result))
                {
                }
                else
                    if (
                   result.StartsWith(GetString(10038)) ||
                   result.StartsWith(GetString(10050)))
                {
                    // Only results starting with either prefix returned by GetString go to
                    // GetXMLMessage; any other string is traced instead.
                    UrlLauncher urlLauncher =
                        new UrlLauncher();
                    urlLauncher.GetXMLMessage(result);
                }
                else
                {
                    System.Diagnostics.Trace.WriteLine(string.Format(GetString(10060),
                        new Object[0]),
                        GetString(10100));
                }
            }
            // Dequeuing after the current result is handled keeps requests running one at a time
            // in the order they were queued.
            if (
               _pendingRequests.Count >
               0)
            {
                _worker.RunWorkerAsync((Ralbevel.
                    Registration.RegSys.RegSys.NotifierType)
                    (_pendingRequests.Dequeue()));
            }
        }

        /// <summary>
        /// Called from both the static and the instance constructor.
        /// </summary>
        internal static void InitializeRuntime()
        {
            GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO.DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA.DNNBADIPCFCMJHEENIJOBODPNEGAOBNDFPNH();
        }

        /// <summary>
        /// Returns the string stored under a numeric id; Worker_RunWorkerCompleted uses these ids
        /// for its prefixes and trace text.
        /// </summary>
        internal static string GetString(int id)
        {
            return (string)MDKNOLMJIHAOOGKIBPAGIKFJHEMIPPOMFLDL.OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(id);
        }

        /// <summary>
        /// An idle worker starts at once. Otherwise the type is queued unless it is already
        /// waiting. Example: while a service request runs, requests for upgrade, plugin and upgrade
        /// leave the queue holding upgrade, plugin. The running type is not in the queue, so it can
        /// be queued again.
        /// </summary>
        public void RequestNotifier(
            Ralbevel.Registration.RegSys.RegSys.NotifierType type)
        {
            if (
               !_worker.IsBusy)
            {
                _worker.RunWorkerAsync(type);
                return;
            }
            if (
               !_pendingRequests.Contains(type))
            {
                _pendingRequests.Enqueue(type);
            }
        }

        /// <summary>
        /// Same rule for the RegSys4 enum; both overloads share one queue and one worker.
        /// </summary>
        public void RequestNotifier(
            Ralbevel.Registration.RegSys4.RegSys4.NotifierType type)
        {
            if (
               !_worker.IsBusy)
            {
                _worker.RunWorkerAsync(type);
                return;
            }
            if (
               !_pendingRequests.Contains(type))
            {
                _pendingRequests.Enqueue(type);
            }
        }

        private NotifierManager()
        {
            InitializeRuntime();
            // The worker and the queue are created before the handlers are attached, so the first
            // request finds both ready.
            _worker = new BackgroundWorker();
            _pendingRequests = new Queue();
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(this);
            _worker.DoWork += new DoWorkEventHandler(Worker_DoWork);
            _worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);
        }
    }
}
