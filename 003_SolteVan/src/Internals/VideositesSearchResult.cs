using System.Net;

namespace SolteVan.Internals
{
    public interface IVideositesSearchResultInternal : IVideositesSearchResult
    {
        CookieContainer Cookies { get; }
        string VideoPageUrl { get; }
        string Publisher { get; }
    }

    internal class VideositesSearchResult : IVideositesSearchResultInternal
    {
        public string FileName { get; set; }
        public string FileUrl { get; set; }
        public VideositesPortals Portal { get; set; }
        public CookieContainer Cookies { get; } = new CookieContainer();
        public string VideoPageUrl { get; set; }
        public string Publisher { get; set; }
    }
}
