/*
 * Picks a preview stream for a Dailymotion search result. DailymotionCreateDownloadList supplies a
 * map from quality to URL, and the code walks the quality lookup order starting at Standard. The
 * first URL found goes into a GetPreviewFinishedResult together with the search result's cookies.
 */
using SolteVan.Internals;
using SolteVan.Helper;
using System.Collections.Generic;

namespace SolteVan.Portals.Dailymotion
{
    internal class Dailymotion_Preview : PortalBase_PreviewGetter
    {

        #region constructor
        public Dailymotion_Preview()
            : base(VideositesPortals.Dailymotion)
        {
        }
        #endregion constructor

        #region PortalBase_PreviewGetter impl
        protected override GetPreviewFinishedResult getPreview(IVideositesSearchResultInternal searchResult)
        {
            Dictionary<VideositesQualities, string> downloadList = DailymotionCreateDownloadList.createDownloadList(searchResult);
            // Stays empty when no quality in the lookup order is present in the download list, so
            // the result then carries an empty preview URL.
            string previewSourceUrl = string.Empty;
            foreach (VideositesQualities quality in VideositesHelper.getLookupOrder(VideositesQualities.Standard, true))
            {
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
