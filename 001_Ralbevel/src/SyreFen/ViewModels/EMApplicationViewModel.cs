/*
 * Holds two visibility flags, for the header logo and for messages, both shown by default. The
 * first constructed instance is exposed as the shared Instance.
 */
using Ralbevel.Mvvm;
using System;
using System.Windows;

namespace SyreFen.ViewModels
{
    [Locator("EMApplicationViewModel")]
    public class EMApplicationViewModel : ViewModelBase
    {
        #region Singelton.

        private static volatile EMApplicationViewModel instance = null;
        private static object syncRoot = new Object();

        #region Properties

        private Visibility headerLogoVisibility;
        /// <summary>
        /// The setters raise no change notification, so bindings see only the values present when
        /// they first read them.
        /// </summary>
        public Visibility HeaderLogoVisibility
        {
            get { return this.headerLogoVisibility; }
            set { this.headerLogoVisibility = value; }
        }

        private Visibility messagesVisibility;
        public Visibility MessagesVisibility
        {
            get { return this.messagesVisibility; }
            set { this.messagesVisibility = value; }
        }


        public static EMApplicationViewModel Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        // Its constructor stores itself in instance, so the assignment here stores
                        // that same object.
                        instance = new EMApplicationViewModel();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// The first instance built, directly or through Instance, becomes the shared one. Every
        /// instance starts with both areas visible.
        /// </summary>
        public EMApplicationViewModel() : base()
        {
            if (instance == null)
            {
                instance = this;
            }

            this.HeaderLogoVisibility = Visibility.Visible;
            this.MessagesVisibility = Visibility.Visible;
        }


        #endregion Properties

    }
#endregion
}
