/*
 * Gives the portal-info base one special host name, "3sat".
 */
#region

using System.Collections.Generic;

#endregion

namespace SolteVan.Portals.Dreisat
{
    internal class Dreisat_PortalInfo : PortalBase_PortalInfo
    {
        #region

        public override List <string> getSpecialHostNames()
        {
            // Built fresh on each call, so callers can change it without affecting later calls.
            return new List <string>
            {
                "3sat"
            };
        }

        #endregion
    }
}
