/*
 * Holds an offered update next to the installed version and decides whether that update is newer
 * and has a usable link. Both constructors read the installed version from
 * AppHelper.Instance.SetupVersion, so that singleton must be ready before either is called. The
 * default constructor also takes the upgrade code from there and leaves the update fields empty,
 * which makes IsUpdateAvailable false. Every setter is private, so values are fixed once
 * constructed.
 */
using Ralbevel.ApplicationUtils;
using System;

namespace Ralbevel.Registration
{
    public sealed class UpdateInfo
    {
        #region Attributes (5) 

        private string _version   ;
        private string _url       ;
        private string _changelogurl;
        private string _upgradecode;
        private string _installedversion;

        public string Version
        {
            get { return _version; }
            private set { _version = value; }
        }

        public string Url
        {
            get { return _url; }
            private set { _url = value; }
        }

        public string ChangeLogUrl
        {
            get { return _changelogurl; }
            private set { _changelogurl = value; }
        }

        public string UpgradeCode
        {
            get { return _upgradecode; }
            private set { _upgradecode = value; }
        }

        public string InstalledVersion
        {
            get { return _installedversion; }
            private set { _installedversion = value; }
        }
        #endregion Attributes 

        #region Constructors (2) 

        public UpdateInfo()
        {
            Version = string.Empty;
            Url = string.Empty;
            ChangeLogUrl = string.Empty;
            UpgradeCode = AppHelper.Instance.SetupUpgradeCode;
            InstalledVersion = AppHelper.Instance.SetupVersion;
        }

        /// <summary>
        /// Unlike the default constructor, the upgrade code comes from the caller. Arguments are
        /// stored as given, null included.
        /// </summary>
        public UpdateInfo(string sVersion, string sUrl, string sChangeLogUrl, string sUpgradeCode)
        {
            Version = sVersion;
            Url = sUrl;
            ChangeLogUrl = sChangeLogUrl;
            UpgradeCode = sUpgradeCode;
            InstalledVersion = AppHelper.Instance.SetupVersion;
        }

        #endregion Constructors 

        #region Properties (1) 

        /// <summary>
        /// Gets a value indicating whether this instance is update available.
        /// </summary>
        /// <value><c>true</c> if this instance is update available; otherwise, <c>false</c>.</value>
        public bool IsUpdateAvailable
        {
            // System.Version compares numeric parts, so installed "1.2.0" against offered "1.10.0"
            // gives 1.2 < 1.10 and true if the Url check passes, where a string comparison would
            // call 1.10 older. A non-empty string that is not a valid version makes the Version
            // constructor throw rather than return false.
            get
            {
                if (!string.IsNullOrEmpty(InstalledVersion) && !string.IsNullOrEmpty(Version))
                {
                    var current = new Version(InstalledVersion);
                    var newVersion = new Version(Version);
                    // Because && short-circuits, IsValidUrl runs only for a newer version with a
                    // non-empty Url.
                    return current < newVersion && !string.IsNullOrEmpty(Url) && Url.IsValidUrl();
                }
                return false;
            }
        }

        #endregion Properties 
    }
}
