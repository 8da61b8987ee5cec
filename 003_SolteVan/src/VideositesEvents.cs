using SolteVan.Exceptions;

namespace SolteVan
{
    /// <summary>initVideosites is done; exception is null on success.</summary>
    public delegate void InitFinished(bool success, VideositesException exception);

    /// <summary>A search found a result (count of total, progress in percent).</summary>
    public delegate void SearchProgress(VideositesPortals portal, int id, IVideositesSearchResult searchResult, double progress, int count, int total);

    /// <summary>A search ended; exception is null when it found something.</summary>
    public delegate void SearchFinished(VideositesPortals portal, int id, VideositesException exception);

    public delegate void SearchCancelled(VideositesPortals portal, int id);

    /// <summary>A search failed or could not start.</summary>
    public delegate void SearchWarning(VideositesPortals portal, int id, VideositesException exception);

    /// <summary>Download progress in percent; totalIsEstimate when the size is not known exactly.</summary>
    public delegate void DownloadProgress(VideositesPortals portal, int id, IVideositesSearchResult searchResult, double progress, long bytesReceived, long bytesTotal, bool totalIsEstimate);

    /// <summary>A download ended: localPath is the file, or empty after an error or a cancel.</summary>
    public delegate void DownloadFinished(VideositesPortals portal, int id, IVideositesSearchResult searchResult, string localPath);

    /// <summary>A download failed (raised before its DownloadFinished).</summary>
    public delegate void DownloadWarning(VideositesPortals portal, int id, IVideositesSearchResult searchResult, VideositesException exception);

    /// <summary>A download was cancelled, with DownloadCancelledByUser (raised before its DownloadFinished).</summary>
    public delegate void DownloadCancelled(VideositesPortals portal, int id, IVideositesSearchResult searchResult, VideositesException exception);
}
