/*
 * Chooses a preview source URL by passing the whole search result to FacebookCreateDownloadList to
 * build a quality-to-URL map. The first quality in the Standard lookup order that the map holds
 * supplies the URL. The finished result also carries the portal, the cookies and the search
 * result.
 */
#region

using System.Collections.Generic;
using SolteVan.Helper;
using SolteVan.Internals;

#endregion

namespace SolteVan.Portals.Facebook
{
    internal class Facebook_Preview : PortalBase_PreviewGetter
    {
        public Facebook_Preview() : base(VideositesPortals.Facebook)
        {
        }

        #region

        protected override GetPreviewFinishedResult getPreview(
            IVideositesSearchResultInternal searchResult)
        {
            Dictionary <VideositesQualities, string> downloadUrls =
                FacebookCreateDownloadList.createDownloadList(searchResult);
            // An empty string becomes the preview source if none of the looked-up qualities is
            // present.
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
                // Breaking here keeps the earliest match in the lookup order.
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
