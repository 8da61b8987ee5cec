namespace SolteVan.Internals
{
    public interface IVideositesSearchResultInternal : IVideositesSearchResult
    {
        string VideoPageUrl { get; }
    }

    internal class VideositesSearchResult : IVideositesSearchResultInternal
    {
        public string FileName { get; set; }
        public string FileUrl { get; set; }
        public VideositesPortals Portal { get; set; }
        public string VideoPageUrl { get; set; }
        // The video's place among those of its page (from 1), 0 where yt-dlp gives none.
        public int PageIndex { get; set; }
    }
}
