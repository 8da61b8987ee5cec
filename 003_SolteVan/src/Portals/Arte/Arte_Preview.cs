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
            CookieContainer cc = searchResult.Cookies;
            var vul = ArteHelper.getVideoUrlList(searchResult, ref cc);
            // An empty list means the site offered no address at all, so fail.
            if (vul.Count <= 0)
                throw new NoDownloadUrlFound();

            // Stays empty when no looked-up quality matches, so the result then carries an empty
            // preview address.
            string url = string.Empty;
            // Walks the lookup order that starts at standard quality, and the first quality
            // present in the list wins.
            foreach (var q in VideositesHelper.getLookupOrder(VideositesQualities.Standard, true))
            {
                if (vul.ContainsKey(q))
                {
                    url = vul[q];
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
