/*
 * Chooses a preview source URL for a search result. It builds a quality-to-URL map from the
 * result's video page URL, cookies and publisher. It then walks the quality lookup order that
 * VideositesHelper gives for Standard and takes the URL of the first quality found in the map. The
 * returned result carries the portal, the cookies and the search result along with that URL.
 */
#region

using System.Collections.Generic;
using SolteVan.Helper;
using SolteVan.Internals;

#endregion

namespace SolteVan.Portals.Dreisat
{
    internal class Dreisat_Preview : PortalBase_PreviewGetter
    {
        public Dreisat_Preview() : base(VideositesPortals.Dreisat)
        {
        }

        #region

        protected override GetPreviewFinishedResult getPreview(
            IVideositesSearchResultInternal searchResult)
        {
            Dictionary <VideositesQualities, string> downloadUrls =
                DreisatCreateDownloadList.createQualityUrlList(searchResult.VideoPageUrl,
                    searchResult.Cookies, searchResult.Publisher
                );
            // Stays empty when no quality in the lookup order is in the map.
            var downloadUrl = string.Empty;
            foreach (
                var qualitySetting in
                    VideositesHelper.getLookupOrder(VideositesQualities.Standard, true))
            {
                if (!downloadUrls.ContainsKey(qualitySetting))
                {
                    continue;
                }

                downloadUrl = downloadUrls[qualitySetting];
                // Stopping at the first hit means earlier qualities in the lookup order win.
                break;
            }

            return new GetPreviewFinishedResult
            {
                Portal = whoAmI,
                Cookies = searchResult.Cookies,
                PreviewSourceUrl = downloadUrl,
                SearchResult = searchResult
            };
        }

        #endregion
    }
}
