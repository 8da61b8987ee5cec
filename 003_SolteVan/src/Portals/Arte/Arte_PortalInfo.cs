namespace SolteVan.Portals.Arte
{
    /// <summary>
    /// Arte.TV information used by several functions of SolteVan.
    /// </summary>
    internal class Arte_PortalInfo : PortalBase_PortalInfo
    {
        /// <returns>An interface to VideositesCredentials</returns>
        public override IVideositesCredentials getCredentialObject()
        {
            // Arte needs no username; the password may be left empty, and cookies can be supplied
            // instead.
            return new VideositesCredentials(hasUsername: false, hasPassword: true, hasCookies: true, hasSpecialUsername: false, isPasswordOptional: true, hasFolderDl: false);
        }
    }
}
