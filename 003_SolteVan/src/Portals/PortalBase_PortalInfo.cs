using System.Collections.Generic;

namespace SolteVan.Portals
{
    /// <summary>
    /// Portal information; a portal without its own class gets these defaults.
    /// </summary>
    internal class PortalBase_PortalInfo
    {
        /// <returns>What the portal asks for at login: nothing by default.</returns>
        public virtual IVideositesCredentials getCredentialObject()
        {
            return new VideositesCredentials(hasUsername: false, hasPassword: false, hasCookies: false, hasSpecialUsername: false, isPasswordOptional: false, hasFolderDl: false);
        }

        /// <summary>
        /// Host names besides the portal's own name.
        /// </summary>
        public virtual List<string> getSpecialHostNames()
        {
            return new List<string>();
        }
    }
}
