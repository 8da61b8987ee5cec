/*
 * Fetches a registration notifier address (service, upgrade or plugin) on a background worker and
 * passes any http or https result to a UrlLauncher. Configure should run first, because
 * RegSysModel selects either the RegSys4 calls, for models 4 and 4.5, or the older RegSys
 * properties. It is read both when a request is queued and again when the worker runs. Only one
 * fetch runs at a time: a request made while the worker is busy waits in a queue that holds each
 * notifier type once, and each completion starts the next queued request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using Ralbevel.ApplicationUtils;
using RegSys = Ralbevel.Registration.RegSys;
using RegSys4 = Ralbevel.Registration.RegSys4;

namespace RegistrationNotifications
{
    class RegistrationNotifier
    {
        /// <summary>
        /// Single shared instance; the constructor is private, so all requests go through one
        /// worker and one queue.
        /// </summary>
        public static readonly RegistrationNotifier Instance = new RegistrationNotifier();

        public EMREGSYSMODEL RegSysModel;
        private int ProductNumber;
        private int DependentProductNumber;

        private BackgroundWorker _backgroundWorker;

        /// <summary>
        /// Untyped queue that can hold values of either NotifierType enum; it is read only on
        /// completion, one item per finished run.
        /// </summary>
        private System.Collections.Queue _taskQueue; 
       
        #region constructor

        private RegistrationNotifier()
        {
            _backgroundWorker = new BackgroundWorker();

            _taskQueue = new System.Collections.Queue();  

            _backgroundWorker.DoWork += _backgroundWorker_DoWork;
            _backgroundWorker.RunWorkerCompleted += _backgroundWorker_RunWorkerCompleted;

        }

        /// <summary>
        /// Only stores the values and always returns true; the product numbers are not read
        /// anywhere else in this class.
        /// </summary>
        public bool Configure(int nProductNumber, int nDependentProductNumber, EMREGSYSMODEL regSysModel)
        {
            RegSysModel = regSysModel;            
            ProductNumber = nProductNumber;
            DependentProductNumber = nDependentProductNumber;
            return true;
        }

        #endregion 

        #region public methods

        public void RequestServiceNotifier()
        {
            if(RegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4 || RegSysModel == EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                EnqueueRegSys4Notifier(RegSys4.RegSys4.NotifierType.SERVICE);
            }
            else
            {
                EnqueueRegSysNotifier(RegSys.RegSys.NotifierType.SERVICE);
            }
            
        }

        public void RequestUpgradeNotifier()
        {
            if (RegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4 || RegSysModel == EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                EnqueueRegSys4Notifier(RegSys4.RegSys4.NotifierType.UPGRADE);
            }
            else
            {
                EnqueueRegSysNotifier(RegSys.RegSys.NotifierType.UPGRADE);
            }
        }

        public void RequestPluginNotifier()
        {
            if (RegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4 || RegSysModel == EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                EnqueueRegSys4Notifier(RegSys4.RegSys4.NotifierType.PLUGIN);
            }
            else
            {
                EnqueueRegSysNotifier(RegSys.RegSys.NotifierType.PLUGIN);
            }
        }

        /// <summary>
        /// While the worker is busy, the type is queued unless an equal value is already waiting;
        /// the running type is not in the queue, so the same type can be queued again behind it.
        /// </summary>
        public void EnqueueRegSysNotifier(RegSys.RegSys.NotifierType notifierType)
        {
            if (_backgroundWorker.IsBusy)
            {
                if(!_taskQueue.Contains(notifierType))
                {
                    _taskQueue.Enqueue(notifierType);
                }
                return;
            }

            // When the worker is idle, the request starts at once, with the enum passed as the
            // DoWork argument.
            _backgroundWorker.RunWorkerAsync(notifierType);
        }

        public void EnqueueRegSys4Notifier(RegSys4.RegSys4.NotifierType notifierType)
        {
            if (_backgroundWorker.IsBusy)
            {
                if (!_taskQueue.Contains(notifierType))
                {
                    _taskQueue.Enqueue(notifierType);
                }
                return;
            }

            _backgroundWorker.RunWorkerAsync(notifierType);
        }

        #endregion

        #region Events

        /// <summary>
        /// Runs on a worker thread; RegSysModel is read again here, so its value at run time
        /// decides which library is called.
        /// </summary>
        void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (RegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4 || RegSysModel == EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                try
                {
                    switch ((RegSys4.RegSys4.NotifierType)e.Argument)
                    {
                        case RegSys4.RegSys4.NotifierType.SERVICE:
                            e.Result = RegSys4.RegSys4.Instance.GetServiceNotifier();
                            break;
                        case RegSys4.RegSys4.NotifierType.UPGRADE:
                            e.Result = RegSys4.RegSys4.Instance.GetUpgradeNotifier();
                            break;
                        case RegSys4.RegSys4.NotifierType.PLUGIN:
                            e.Result = RegSys4.RegSys4.Instance.GetPluginNotifier();
                            break;
                    }
                }
                catch (RegSys4.RegSys4Exception regSys4Exception)
                {
                    Trace.WriteLine(regSys4Exception.Message);
                    // A RegSys4Exception becomes an empty result, which the completion handler
                    // skips; any other exception ends the work and arrives as e.Error.
                    e.Result = "";
                }
            }
            else
            {
                try
                {
                    switch ((RegSys.RegSys.NotifierType)e.Argument)
                    {
                        case RegSys.RegSys.NotifierType.SERVICE:
                            e.Result = RegSys.RegSys.Instance.ServiceNotifierUrl;
                            break;
                        case RegSys.RegSys.NotifierType.UPGRADE:
                            e.Result = RegSys.RegSys.Instance.UpgradeNotifierUrl;
                            break;
                        case RegSys.RegSys.NotifierType.PLUGIN:
                            e.Result = RegSys.RegSys.Instance.PluginNotifierUrl;
                            break;
                    }
                }
                catch (Exception ex)
                {

                    Trace.WriteLine(ex.Message);
                    // In this branch every exception is caught, so it never reports through
                    // e.Error.
                    e.Result = "";
                }
            }
           
        }

        /// <summary>
        /// Raised after DoWork finishes, on the context that started the worker; by then IsBusy is
        /// false, so the next queued item can be started from here.
        /// </summary>
        void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            if (e.Error != null)
            {
                Trace.WriteLine(e.Error.Message);
            }

            else if (e.Result is string)
            {
                string notifierUrl = (string) e.Result;

                if (!string.IsNullOrEmpty(notifierUrl))
                {
                    if (notifierUrl.StartsWith("http://") || notifierUrl.StartsWith("https://"))
                    {
                        UrlLauncher urlLauncher = new UrlLauncher();

                        urlLauncher.GetXMLMessage(notifierUrl);
                    }
                    else
                    {
                        Trace.WriteLine(string.Format("SERVICE NOTIFIER: No service notifier URLC"));
                    }
                }
            }

            // The queue is drained one item per completion, so a run that ends with an error still
            // starts the next queued request.
            if (_taskQueue.Count > 0)
            {
                _backgroundWorker.RunWorkerAsync(_taskQueue.Dequeue());
            }
        }

        #endregion      
    }
}
