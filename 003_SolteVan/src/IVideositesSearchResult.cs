namespace SolteVan
{
    /// <summary>
    /// One video found by Login: its file name, the media address and the portal.
    /// </summary>
    public interface IVideositesSearchResult
    {
        string FileName { get; }
        string FileUrl { get; }
        VideositesPortals Portal { get; }
    }
}
