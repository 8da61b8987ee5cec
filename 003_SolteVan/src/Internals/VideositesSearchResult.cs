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
    }
}
