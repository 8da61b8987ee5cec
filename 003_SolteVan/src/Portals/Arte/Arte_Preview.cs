/*
 * Picks a preview URL for an Arte search result by fetching its video URLs keyed by quality, then
 * taking the first quality found in the lookup order that starts from Standard. The result pairs
 * that URL with the portal and the search result.
 */
using SolteVan.Exceptions;
using SolteVan.Helper;
using SolteVan.Internals;
using System;
using System.Linq;
using System.Net;

namespace SolteVan.Portals.Arte
{
    /// <summary>
    /// Arte.TV preview video getter.
    /// </summary>
    internal class Arte_Preview : PortalBase_PreviewGetter
    {
        public Arte_Preview() : base(VideositesPortals.Arte)
        {
        }

        protected override GetPreviewFinishedResult getPreview(IVideositesSearchResultInternal searchResult)
        {
            // A property can't be passed by ref, so the cookies are copied into a local first.
            CookieContainer cookies = searchResult.Cookies;
            var videoUrls = ArteHelper.getVideoUrlList(searchResult, ref cookies);
            if (videoUrls.Count <= 0)
                throw new NoDownloadUrlFound();

            // Stays empty when none of the looked-up qualities is in the map.
            string url = string.Empty;
            foreach (var quality in VideositesHelper.getLookupOrder(VideositesQualities.Standard, true))
            {
                if (videoUrls.ContainsKey(quality))
                {
                    url = videoUrls[quality];
                    // Stopping here keeps the earliest match in lookup order.
                    break;
                }
            }
            return new GetPreviewFinishedResult
            {
                Portal = whoAmI,
                Cookies = searchResult.Cookies,
                PreviewSourceUrl = url,
                SearchResult = searchResult,
            };
        }
    }
}
