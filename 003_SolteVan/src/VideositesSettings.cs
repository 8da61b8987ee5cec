/*
 * Holds the parallel limits and ffmpeg path that Videosites reads whenever it starts yt-dlp. The
 * class defaults to 10 searches and 3 downloads, each limit applying both per portal and overall.
 */
namespace SolteVan
{
    public interface IVideositesSettings
    {
        /// <summary>
        /// Counted only against running jobs of the same kind and portal. A value of 0 lets none
        /// start.
        /// </summary>
        int MaxParallelSearchesPerPortal { get; set; }
        int MaxParallelSearchesOverall { get; set; }
        int MaxParallelDownloadsPerPortal { get; set; }
        int MaxParallelDownloadsOverall { get; set; }
        /// <summary>
        /// ffmpeg.exe handed on to yt-dlp; empty or missing leaves yt-dlp to find ffmpeg itself.
        /// </summary>
        string PathToFFmpegExe { get; set; }
    }

    public class VideositesSettings : IVideositesSettings
    {
        public int MaxParallelSearchesPerPortal { get; set; } = 10;
        public int MaxParallelSearchesOverall { get; set; } = 10;
        public int MaxParallelDownloadsPerPortal { get; set; } = 3;
        public int MaxParallelDownloadsOverall { get; set; } = 3;
        public string PathToFFmpegExe { get; set; } = string.Empty;
    }
}
