/*
 * Delivers notifications, grouped by their type, from senders to registered recipients through a
 * process-wide singleton. Register wraps each callback with its recipient in a weakly referenced
 * action. It appends that action, with an optional code, to a list keyed by the notification type.
 * Send looks up that list and invokes its entries, and Unregister unloads a recipient's entries.
 * Every access to the dictionary locks on the dictionary itself, so calls from different threads
 * are serialized, while Send runs the callbacks after it releases the lock.
 */
using System;
using System.Collections.Generic;
using DALVAVEX.Maine.Licensing;

namespace Ralbevel.Mvvm
{
    public class Messenger : MessengerBase
    {
        /// <summary>
        /// Singleton
        /// </summary>
        private static Messenger _instance;
        /// <summary>
        /// Guards lazy creation in Instance; the lock is taken on every read, not only on the
        /// first.
        /// </summary>
        private static object _syncRoot = new object();

        /// <summary>
        /// Maps each notification type to its entries in registration order. No shown code removes
        /// an entry, so a list only grows, and unloaded entries stay in it.
        /// </summary>
        private Dictionary<Type, List<ActionIdentifier>> _subscriptions;

        private Messenger()
        {
            _subscriptions = new Dictionary<Type, List<ActionIdentifier>>();
        }

        public static Messenger Instance
        {
            get
            {
                lock (_syncRoot)
                {
                    if (_instance == null)
                    {
                        _instance = new Messenger();
                    }
                    return _instance;
                }
            }
        }

        public void Register<TNotification>(object recipient, Action<TNotification> action)
        {
            // A null code makes the entry reachable by the one-argument Send and by Send with a
            // null code, but never by Send with a non-null code.
            Register(recipient, null, action);
        }

        public void Register<TNotification>(object recipient, string identCode, Action<TNotification> action)
        {
            Type notificationType = typeof(TNotification);
            lock (_subscriptions)
            {
                if (!_subscriptions.ContainsKey(notificationType))
                {
                    _subscriptions.Add(notificationType, new List<ActionIdentifier>());
                }

                ActionIdentifier identifier = new ActionIdentifier();
                // The recipient stored here is what Unregister later compares, by reference,
                // through the action's weak Target.
                identifier.Action = new WeakReferenceAction<TNotification>(recipient, action);
                identifier.IdentificationCode = identCode;
                _subscriptions[notificationType].Add(identifier);
            }
        }

        /// <summary>
        /// Reaches every entry of this type, whatever its code, in registration order. Actions
        /// implementing IParameterizedAction receive the notification; others run without it.
        /// </summary>
        public void Send<TNotification>(TNotification notification)
        {
            Type notificationType = typeof(TNotification);

            List<ActionIdentifier> identifiers;
            lock (_subscriptions)
            {
                if (!_subscriptions.TryGetValue(notificationType, out identifiers))
                {
                    return;
                }
                // A copy, so a handler may register while the notification is delivered.
                identifiers = new List<ActionIdentifier>(identifiers);
            }

            foreach (ActionIdentifier item in identifiers)
            {
                IParameterizedAction parmAction = item.Action as IParameterizedAction;
                if (parmAction != null)
                {
                    // a hack at the moment
                    parmAction.ExecuteWithParameter(notification);
                }
                else
                {
                    item.Action.Execute();
                }
            }
        }

        public void Send<TNotification>(TNotification notification, string identCode)
        {
            Type notificationType = typeof(TNotification);

            List<ActionIdentifier> identifiers;
            lock (_subscriptions)
            {
                if (!_subscriptions.TryGetValue(notificationType, out identifiers))
                {
                    return;
                }
                // A copy, so a handler may register while the notification is delivered.
                identifiers = new List<ActionIdentifier>(identifiers);
            }

            foreach (ActionIdentifier item in identifiers)
            {
                // Plain string equality, so codes are case-sensitive and a null code matches only
                // entries that were registered without one. For example, Send(n, "a") skips
                // entries whose code is "A" or null.
                if (item.IdentificationCode == identCode)
                {
                    IParameterizedAction parmAction = item.Action as IParameterizedAction;
                    if (parmAction != null)
                    {
                        // a hack at the moment
                        parmAction.ExecuteWithParameter(notification);
                    }
                    else
                    {
                        item.Action.Execute();
                    }
                }
            }
        }

        public void Unregister<TNotification>(object recipient)
        {
            Unregister<TNotification>(recipient, null);
        }

        public void Unregister<TNotification>(object recipient, string identCode)
        {
            // Monitor.Enter sets this only once the lock is held, so the finally block exits the
            // monitor only if it was actually entered.
            bool lock_taken = false;
            try
            {
                //Obtain the lock

                System.Threading.Monitor.Enter(_subscriptions, ref lock_taken);

                // Scans every notification type, not just TNotification, so the type argument does
                // not narrow what gets unloaded.
                foreach (Type item in _subscriptions.Keys)
                {
                    foreach (ActionIdentifier identifier in _subscriptions[item])
                    {
                        // Recipients are compared by reference. Entries that were already unloaded
                        // have a null Target and are skipped. For a non-null recipient, entries
                        // whose target has been collected never match, because Target.Target is
                        // then null.
                        if (identifier.Action != null && identifier.Action.Target != null && identifier.Action.Target.Target == recipient)
                        {
                            // A null or empty code unloads all of the recipient's entries,
                            // whatever their codes. A given code unloads only the entries with
                            // exactly that code and leaves the ones that have no code.
                            if (string.IsNullOrEmpty(identCode))
                            {
                                // Unload clears the action and its target in place instead of
                                // removing the entry, which keeps the foreach over the list valid.
                                identifier.Action.Unload();
                            }
                            else if (!string.IsNullOrEmpty(identCode) && !string.IsNullOrEmpty(identifier.IdentificationCode))
                            {
                                if (identifier.IdentificationCode.Equals(identCode))
                                {
                                    identifier.Action.Unload();
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // Release the lock

                if (lock_taken)

                {
                    System.Threading.Monitor.Exit(_subscriptions);

                }
            }
        }
    }
}
