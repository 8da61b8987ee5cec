/*
 * Manages a download list of videos in a WPF user control: a URL typed by the user is parsed,
 * matched to a portal and passed to a login call, and each search result is added to the list as a
 * PENDING FlashVideo unless its URL is already listed. Pressing start moves PENDING items to
 * WAITING. StartNextDownload then starts WAITING items one after another. When no WAITING item
 * remains, CheckAllVideosProcessed re-enables the controls only once every item has finished or
 * failed. The shared cancelRequested flag stops the download chain, and SetControlsEnabled locks
 * the controls while work runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using DownloadData;
using Ralbevel.ApplicationUtils;
using SolteVan;
using SolteVan.Exceptions;
using MovieSaver4.Properties;


namespace MovieSaver4
{
    public partial class ucVideoList : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)] 
        private void CheckAllVideosProcessed()
        {
            // Starts true so that an empty list counts as fully processed and re-enables the
            // controls at once.
            bool allProcessed = true;
            foreach (FlashVideo flashVideo in _videoList)
            {
                if (flashVideo.StatusEnum.Equals(ResultStatus.CONVERSIONERROR))
                    continue;

                if (flashVideo.StatusEnum.Equals(ResultStatus.DOWNLOADERROR))
                    continue;

                if (flashVideo.StatusEnum.Equals(ResultStatus.FINISHED))
                    continue;

                // Any item still PENDING, WAITING, DOWNLOADING or in another state means work
                // remains, so the controls stay disabled.
                allProcessed = false;
                break;
            }
            if (allProcessed == false)
                return;

            foreach (FlashVideo flashVideo in _videoList)
            {
                // Failed items get their progress reset to zero only after the whole batch is
                // done; FINISHED items keep their value.
                if (flashVideo.StatusEnum.Equals(ResultStatus.DOWNLOADERROR) || flashVideo.StatusEnum.Equals(ResultStatus.CONVERSIONERROR))
                    flashVideo.ProgressValue = 0d;
            }
            SetControlsEnabled(true);
        }

        private void btnAddFlashVideo_Click(object sender, RoutedEventArgs e)
        {
            string url = txtVideoUrl.Text;
            if (url != null)
            {
                // Empty or null text is ignored; otherwise the box is cleared after parsing,
                // whether or not the URL was accepted.
                if (url.Length > 0)
                {
                    ParseUrl(url);
                    txtVideoUrl.Text = null;
                }
            }
        }

        public void ParseUrl(string inputurl)
        {
            Uri urlAddress = null;
            try
            {
                // The Uri constructor throws on relative or malformed input, and the catch turns
                // any such failure into a status message.
                urlAddress = new Uri(inputurl);
            }
            catch
            {
                mainWindow.StatusText = DateTime.Now.ToString() + "The URL appears to be malformed... Please Try Again.";
                return;
            }

            VideositesPortals portal = _objVideosites.GetPortalForUrl(urlAddress);

            // Checked before the Unknown case so that archive.org movie pages get their own
            // message rather than the generic one.
            if (VideositesPortals.Archiveorgmovies == portal)
            {
                mainWindow.StatusText = DateTime.Now.ToString() + "We cannot download movies from archive.org; however you can download songs from the site.";
                return;
            }

            if (portal == VideositesPortals.Unknown)
            {
                mainWindow.StatusText = DateTime.Now.ToString() + "Unknown video site!";
                return;
            }

            IVideositesCredentials iVideositesCredentials = _objVideosites.GetVideoSiteCredentials(portal);
            if (iVideositesCredentials == null)
            {
                mainWindow.StatusText = string.Format(DateTime.Now.ToString() + "No login data found for {0}.", portal);
                return;
            }

            // Reached only when the portal is known and credentials exist for it.
            _objVideosites.Login(portal, urlAddress, iVideositesCredentials);
        }

        private void OnSearchResultAvailable(VideositesPortals portal, int id, IVideositesSearchResult searchResult, double progress, int count, int total)
        {
            var newVideo = new FlashVideo();

            newVideo.FileName = searchResult.FileName;
            // A null or empty name is shown as "Not found" so the list row is never blank.
            if (newVideo.FileName == null || newVideo.FileName.Length == 0)
                newVideo.FileName = "Not found";

            newVideo.InputUrl = searchResult.FileUrl;
            newVideo.Result = searchResult;
            newVideo.ProgressValue = 0d;
            newVideo.StatusEnum = ResultStatus.PENDING;

            switch (searchResult.Portal)
            {
                case VideositesPortals.Youtube:
                    newVideo.PortalLogo = "YouTube";
                    break;
                case VideositesPortals.Dailymotion:
                    newVideo.PortalLogo = "Dailymotion";
                    break;
                case VideositesPortals.Metacafe:
                    newVideo.PortalLogo = "Metacafe";
                    break;
                case VideositesPortals.Myspace:
                    newVideo.PortalLogo = "Myspace";
                    break;
                case VideositesPortals.Veoh:
                    newVideo.PortalLogo = "Veoh";
                    break;
                case VideositesPortals.Bliptv:
                    newVideo.PortalLogo = "Blip.tv";
                    break;
                // Googlevideos results share the YouTube logo.
                case VideositesPortals.Googlevideos:
                    newVideo.PortalLogo = "YouTube";
                    break;
                case VideositesPortals.Openload:
                    newVideo.PortalLogo = "Openload";
                    break;
                case VideositesPortals.Ro65:
                    newVideo.PortalLogo = "Ro65";
                    break;
                default:
                    newVideo.PortalLogo = "Unknown";
                    break;
            }

            bool alreadyListed = false;
            foreach (FlashVideo flashVideo in _videoList)
            {
                // Entries with no URL are never treated as duplicates. A new video without a URL
                // also always passes this check and is added.
                if (string.IsNullOrEmpty(flashVideo.InputUrl))
                    continue;

                if (string.IsNullOrEmpty(newVideo.InputUrl))
                    continue;

                if (flashVideo.InputUrl.Equals(newVideo.InputUrl))
                    alreadyListed = true;
            }

            if (alreadyListed)
                mainWindow.StatusText = DateTime.Now.ToString() + "This video is already in the download list.";
            else
                _videoList.Add(newVideo);

            // Auto-starts when the DownloadOnStartup registry value is 1 or when a download or
            // conversion is already running. For example, with item A DOWNLOADING and new item B
            // PENDING, this call moves B to WAITING so the running chain can pick it up. The check
            // also runs when the new video was rejected as a duplicate.
            if (AppHelper.Instance.GetRegistryInt("MainWindow", "DownloadOnStartup", 0) == 1
                || IsDownloading()
                || IsConverting())
            {
                btnConvertStart_Click(portal, null);
            }
        }

        private void OnSearchCancelled(VideositesPortals portal, int id)
        {
        }

        private void OnSearchFinished(VideositesPortals portal, int id, VideositesException exception)
        {
        }

        private void OnSearchError(VideositesPortals portal, int id, VideositesException exception)
        {
            mainWindow.StatusText = string.Format(DateTime.Now.ToString() + Properties.Resources.MainWindow_PortalUnreachable, portal);
        }

        private void btnConvertStart_Click(object sender, RoutedEventArgs e)
        {
            // An empty list returns without any message.
            if (_videoList.Count <= 0)
                return;

            if (!Directory.Exists(txtOutputPath.Text))
            {
                gridInvalidPath.Visibility = Visibility.Visible;
                mainWindow.StatusText = DateTime.Now.ToString() + Properties.Resources.MainWindow_OutputDirectoryInvalid;
                return;
            }

            // The folder must both exist and be writable. Either failure shows the same
            // invalid-path panel and message, and a passing check hides that panel again.
            if (!IsOutputFolderWritable(txtOutputPath.Text))
            {
                gridInvalidPath.Visibility = Visibility.Visible;
                mainWindow.StatusText = DateTime.Now.ToString() + Properties.Resources.MainWindow_OutputDirectoryInvalid;
                return;
            }
            gridInvalidPath.Visibility = Visibility.Collapsed;

            // Pressing start queues every PENDING item (new, retried or cancelled ones).
            foreach (FlashVideo flashVideo in _videoList)
                if (flashVideo.StatusEnum == ResultStatus.PENDING) flashVideo.StatusEnum = ResultStatus.WAITING;

            // Cleared before starting, otherwise a cancel from an earlier run would make
            // StartNextDownload return at once.
            cancelRequested = false;
            SetControlsEnabled(false);
            StartNextDownload();
            StartNextConversion();
        }

        public void btnCancelDownload_Click(object sender, RoutedEventArgs e)
        {
            // Set first so that StartNextDownload stops picking new items while pending requests
            // and the encoder are being stopped.
            cancelRequested = true;
            _objVideosites.CancelPendingRequests();

            try
            {
                _batchEncoder.Abort();
                // This call is skipped if Abort throws; only the status message is shown
                // then.
                SetControlsEnabled(true);
            }
            catch (Exception ex)
            {
                mainWindow.StatusText = string.Format(DateTime.Now.ToString() + Properties.Resources.MainWindow_UnableToCancelConversion, ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)] 
        private void StartNextDownload()
        {
            // After a cancel, WAITING items stay WAITING until start is pressed again.
            if (cancelRequested)
                return;

            FlashVideo flashVideo = null;
            // Only WAITING items (queued by start) are picked, in list order.
            foreach (FlashVideo flashVideo2 in _videoList)
            {
                if (flashVideo2.StatusEnum == ResultStatus.WAITING) 
                {
                    flashVideo = flashVideo2;
                    break;
                }
            }
            if (flashVideo == null)
            {
                CheckAllVideosProcessed();
                return;
            }

            VideositesQualities desiredQuality = VideositesQualities.Best;
            // Falls back to Best when the settings combo box has no selection or holds something
            // other than a quality value.
            if (mainWindow.ctrlSettings.comboBoxDesiredQuality.SelectedItem is VideositesQualities)
                desiredQuality = (VideositesQualities)mainWindow.ctrlSettings.comboBoxDesiredQuality.SelectedItem;

            int result = _objVideosites.Download(flashVideo.InputUrl, txtOutputPath.Text, desiredQuality, true);

            AppHelper.Instance.Tracer.TraceEvent(TraceEventType.Verbose, 1000, string.Format(Properties.Resources.ucVideoList_startDownload_startDownload, flashVideo.PortalLogo, flashVideo.FileName, result));

            // On -1 the item keeps its WAITING status and the chain stops here without checking
            // the rest of the list.
            if (result == -1)
                return;

            listViewDownload.ScrollIntoView(flashVideo);
            // Marking the item DOWNLOADING before recursing keeps the next pass from picking it
            // again. Each call therefore starts one more WAITING item until none remain or a
            // download returns -1.
            flashVideo.StatusEnum = ResultStatus.DOWNLOADING;
            StartNextDownload();
        }
    }
}
