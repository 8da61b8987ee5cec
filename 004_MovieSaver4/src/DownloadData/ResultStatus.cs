namespace DownloadData
{
    /// <summary>
    /// Steps of a list entry: PENDING (listed) -> WAITING (queued by start) -> DOWNLOADING ->
    /// DOWNLOADED (waits for its MP3 conversion) -> CONVERTING -> FINISHED, or one of the end states.
    /// </summary>
    public enum ResultStatus
    {
        PENDING,
        WAITING,
        DOWNLOADING,
        DOWNLOADED,
        CONVERTING,
        FINISHED,
        DOWNLOADCANCELED,
        DOWNLOADERROR,
        CONVERSIONCANCELED,
        CONVERSIONERROR
    }
}
