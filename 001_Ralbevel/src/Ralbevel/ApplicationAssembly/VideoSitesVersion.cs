using System;
using System.Xml.Linq;
using System.Xml.XPath;
using Ralbevel.ApplicationUtils;
using Ralbevel.Registration.RegSys4;

namespace Ralbevel.ApplicationAssembly
{
    /// <summary>
    /// Compares the installed video-sites library with the version the update information of the
    /// registration system offers (element Ubc/VideoSitesVersion).
    /// </summary>
    public class VideoSitesVersion
    {
        public VideoSitesVersion(SOLTEVANVERSION version)
        {
            Assemblyname = version == SOLTEVANVERSION.SolteVanNotUsed ? null : "SolteVan";
        }

        public string Assemblyname { get; private set; }

        public string sServerVersion { get; private set; }

        /// <summary>True when the server offers a newer library than the installed one.</summary>
        public bool VersionCheck()
        {
            if (string.IsNullOrEmpty(Assemblyname)) return false;
            XElement element = XElement.Parse(RegSys4.Instance.GetUpdateInfoXML()).XPathSelectElement("Ubc/VideoSitesVersion");
            Version server;
            if (element == null || !Version.TryParse(element.Value, out server)) return false;
            sServerVersion = element.Value;
            return AppHelper.GetGACVersion(Assemblyname) < server;
        }
    }
}
