/*
 * Hands video-site settings to _objVideosites once the control has loaded: searches are capped at
 * 10 per portal and overall, downloads at the caller's count for both scopes, and the ffmpeg path
 * is passed along.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using SolteVan;
using Ralbevel.ApplicationUtils;

namespace MovieSaver4
{
    /// <summary>
    /// Interaktionslogik für ucVideoList.xaml
    /// </summary>

    public partial class ucVideoList : UserControl
    {

        #region VideositesLibrary-Initialization

        private void InitializeVideositesLibrary(string ffmpeg, int maxParallelDownloads)
        {
            // Every Loaded event runs this handler again, and WPF can raise Loaded more than once,
            // for example when the control re-enters the visual tree.
            this.Loaded += (s, e) =>
            {
                IVideositesSettings videositesSettings = new VideositesSettings();
                videositesSettings.MaxParallelSearchesPerPortal = 10;
                videositesSettings.MaxParallelDownloadsPerPortal = maxParallelDownloads;
                videositesSettings.MaxParallelSearchesOverall = 10;
                videositesSettings.MaxParallelDownloadsOverall = maxParallelDownloads;
                videositesSettings.PathToFFmpegExe = ffmpeg;

                _objVideosites.initVideosites(videositesSettings);
            };
        }

        #endregion

        

    }
}
