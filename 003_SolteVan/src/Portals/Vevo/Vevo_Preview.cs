/*
 * Picks a preview stream for a Vevo search result in the same way. VevoCreateDownloadList maps
 * available qualities to URLs, and the first quality found along the lookup order starting at
 * Standard supplies the URL. A GetPreviewFinishedResult then carries it with the search result.
 */
using System.Net;
using SolteVan.Internals;
using SolteVan.Helper;
using System.Collections.Generic;

namespace SolteVan.Portals.Vevo
{
    internal class Vevo_Preview : PortalBase_PreviewGetter
    {

        #region constructor
        public Vevo_Preview()
            : base(VideositesPortals.Vevo)
        {
        }
        #endregion constructor

        #region PortalBase_PreviewGetter impl
        protected override GetPreviewFinishedResult getPreview(IVideositesSearchResultInternal searchResult)
        {
            // Copied into a local because createDownloadList takes the container by ref and may
            // reassign this local while building the list.
            CookieContainer cookies = searchResult.Cookies;
            Dictionary<VideositesQualities, string> downloadList = VevoCreateDownloadList.createDownloadList(searchResult, ref cookies);
            string previewSourceUrl = string.Empty;
            foreach (VideositesQualities quality in VideositesHelper.getLookupOrder(VideositesQualities.Standard, true))
            {
                // Checking the key first avoids a KeyNotFoundException for qualities the list
                // lacks; break keeps the first match.
                if (downloadList.ContainsKey(quality))
                {
                    previewSourceUrl = downloadList[quality];
                    break;
                }
            }
            return new GetPreviewFinishedResult()
            {
                Portal = whoAmI,
                Cookies = searchResult.Cookies,
                PreviewSourceUrl = previewSourceUrl,
                SearchResult = searchResult
            };
        }
        #endregion PortalBase_PreviewGetter impl
    }
}
