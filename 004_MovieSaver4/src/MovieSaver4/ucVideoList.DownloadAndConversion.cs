/*
 * Tracks each list item's download and MP3 conversion from portal download events to a final
 * status and progress value. With conversion on, a finished download is marked DOWNLOADED at 75
 * percent, and StartNextConversion hands one such item at a time to the batch encoder. The encoder
 * then reports through OnConvertProgress, which fills the last quarter of the bar, and
 * OnConvertStop, which records the outcome and chains the next item. The shared fields
 * cancelRequested and convertingVideo decide whether each handler moves an item forward or winds
 * it back to a resting state. Two UI handlers toggle the URL hint and pick and save the output
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using Ralbevel.ApplicationUtils;
using SolteVan;
using SolteVan.Exceptions;
using HDX4MediaConverter2;
namespace MovieSaver4
{
    public partial class ucVideoList : UserControl
    {
        #region Download event handlers
        /// <summary>
        /// Maps raw download progress onto the item's bar, leaving room for conversion when MP3
        /// output is on.
        /// </summary>
        private void OnDownloadProgress(VideositesPortals portal, int iIndex, IVideositesSearchResult searchResult, double dProgress, long lBytesReceived, long lBytesTotal, bool bTotalIsEstimate)
        {
            // The checkbox is read on every event, so the scale follows its current state rather
            // than its state when the download began.
            bool bConvertToMP3 = checkBoxConvertMP3.IsChecked == true;
            DownloadData.FlashVideo oCurrentFlashVideo = GetVideoByPage(searchResult);

            // Events for results that match no list item are ignored.
            if (oCurrentFlashVideo == null)
                return;

            // With conversion on, the download covers 0 to 75 percent: 40 maps to 30, and 100 maps
            // to 75.
            if (bConvertToMP3)
                UpdateDownloadPercentage(oCurrentFlashVideo, dProgress / 4 * 3);
            else
                UpdateDownloadPercentage(oCurrentFlashVideo, dProgress);
        }

        /// <summary>
        /// Settles an item's status once its download ends, and either queues it for conversion or
        /// finishes it.
        /// </summary>
        private void OnDownloadFinished(VideositesPortals portal, int iIndex, IVideositesSearchResult searchResult, string sLocalPath)
        {
            DownloadData.FlashVideo oCurrentFlashVideo = GetVideoByPage(searchResult);

            if (oCurrentFlashVideo == null)
                return;

            // Only true means convert; an unset (null) checkbox is treated like unchecked.
            bool? bConvertToMP3 = checkBoxConvertMP3.IsChecked;

            // While a cancel is pending, items are moved to a resting state only; no path is
            // stored and no conversion is started.
            if (cancelRequested)
            {
                if (oCurrentFlashVideo.StatusEnum == DownloadData.ResultStatus.DOWNLOADCANCELED)
                {
                    // A cancelled download is reset to PENDING at 0 percent.
                    UpdateFlashVideoStatus(oCurrentFlashVideo, DownloadData.ResultStatus.PENDING);
                    UpdateDownloadPercentage(oCurrentFlashVideo, 0);
                }
                else if (oCurrentFlashVideo.StatusEnum == DownloadData.ResultStatus.DOWNLOADING)
                {
                    // A download that completed despite the cancel keeps its result: DOWNLOADED at
                    // 75 when converting, otherwise FINISHED at 100.
                    if (bConvertToMP3 == true)
                    {
                        //Progress bar 75 percent finished
                        UpdateFlashVideoStatus(oCurrentFlashVideo, DownloadData.ResultStatus.DOWNLOADED);
                        UpdateDownloadPercentage(oCurrentFlashVideo, 75);
                    }
                    else
                    {
                        UpdateFlashVideoStatus(oCurrentFlashVideo, DownloadData.ResultStatus.FINISHED);
                        UpdateDownloadPercentage(oCurrentFlashVideo, 100);
                    }
                }
                else if (oCurrentFlashVideo.StatusEnum == DownloadData.ResultStatus.DOWNLOADERROR)
                {
                    UpdateDownloadPercentage(oCurrentFlashVideo, 100);
                }
                return;
            }

            // OnDownloadError has already marked this item; the bar is filled to show that it
            // ended.
            if (oCurrentFlashVideo.StatusEnum == DownloadData.ResultStatus.DOWNLOADERROR)
            {
                UpdateDownloadPercentage(oCurrentFlashVideo, 100);
                RefreshVideoList();
                return;
            }

            // A cancelled one (marked by OnDownloadError too) stays cancelled: no path, no conversion.
            if (oCurrentFlashVideo.StatusEnum == DownloadData.ResultStatus.DOWNLOADCANCELED)
            {
                RefreshVideoList();
                return;
            }

            //Finally do normal handling..
            if (bConvertToMP3 == true)
            {
                //Progress bar 75 percent finished
                UpdateFlashVideoStatus(oCurrentFlashVideo, DownloadData.ResultStatus.DOWNLOADED);
                UpdateDownloadPercentage(oCurrentFlashVideo, 75);
                // The path must be set before StartNextConversion, which reads FilePathAndName to
                // find the file to convert.
                oCurrentFlashVideo.FilePathAndName = sLocalPath;
                RefreshVideoList();
                // If a conversion is already running, this returns at once, and OnConvertStop will
                // pick this item up later.
                StartNextConversion();
            }
            else
            {
                UpdateFlashVideoStatus(oCurrentFlashVideo, DownloadData.ResultStatus.FINISHED);
                UpdateDownloadPercentage(oCurrentFlashVideo, 100);
                oCurrentFlashVideo.FilePathAndName = sLocalPath;
                // Choosing OK removes the finished item from the list; Cancel keeps it.
                if (MessageBox.Show(CCAKNCMGLMPEEIIFOOGOCENFDMEPNKAPKEIG.IKPAANIOPDCBNEBKNFDCBNNKAHKJOHCKDBFD.CFOBBHEIGIIOHODFEJKFDNFONBELKEJBNGBF, CCAKNCMGLMPEEIIFOOGOCENFDMEPNKAPKEIG.IHFFONJNFDFLNLOJLDFMEFIPMBPFCOBFBODE.EOILAGBJMOLFFLOKBMCLGADKCLOMNMGECOBP, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    _videoList.Remove(oCurrentFlashVideo);
                }
                RefreshVideoList();
            }
        }

        #region Optional event handlers

        private void OnPortalError(VideositesPortals portal, int iIndex, IVideositesSearchResult searchResult, VideositesException exception)
        {
        }

        private void OnDownloadError(VideositesPortals portal, int iIndex, IVideositesSearchResult searchResult, VideositesException exception)
        {
            DownloadData.FlashVideo oCurrentFlashVideo = GetVideoByPage(searchResult);

            // A user cancel is recorded as a status change only, with no message. Any other error
            // marks the item DOWNLOADERROR and always shows its status text, even when no list item
            // matches.
            if (exception is DownloadCancelledByUser)
            {
                if (oCurrentFlashVideo != null)
                {
                    UpdateFlashVideoStatus(oCurrentFlashVideo, DownloadData.ResultStatus.DOWNLOADCANCELED);
                }
            }
            else
            {
                // The message is a fixed text with the portal value appended in its string form.
                var sErrorMessage = Ralbevel.ApplicationUtils.OlgNamesCDP.UserProfileUpdateRequestResultText + portal;
                if (oCurrentFlashVideo != null)
                {
                    UpdateFlashVideoStatus(oCurrentFlashVideo, DownloadData.ResultStatus.DOWNLOADERROR);
                }
                this.mainWindow.StatusText = sErrorMessage;
            }
        }

        #endregion
        #endregion

        #region Download-specific actions



        /// <summary>
        /// Starts the next conversion if there is a downloaded video waiting to be converted.
        /// </summary>
        private void StartNextConversion()
        {
            DownloadData.FlashVideo curFlashVideo = null;
            string sFilenameFromHeader;

            // No new conversion begins while a cancel is pending.
            if (cancelRequested)
                return;

            // A conversion still being stopped (its prompt open) counts as running too.
            if (IsConverting() || convertingVideo != null)
                return;

            // The first DOWNLOADED item in list order is taken, so conversions run one at a time
            // in list order.
            foreach (var oElement in _videoList)
            {
                if (oElement.StatusEnum == DownloadData.ResultStatus.DOWNLOADED)
                {
                    curFlashVideo = oElement;
                    break;
                }
            }

            if (curFlashVideo == null)
            {
                // Reached only when no item is waiting in DOWNLOADED.
                OnAllConversionsFinished();
                return;
            }

            // This is set before the file checks because OnConvertStop ignores calls when
            // convertingVideo is null. Code 9999 is greater than 1, so the item becomes
            // CONVERSIONERROR and, unless cancelling, the next item is tried, so a missing file
            // does not stall the queue.
            convertingVideo = curFlashVideo;

            if (string.IsNullOrEmpty(curFlashVideo.FilePathAndName))
            {
                OnConvertStop(9999);
                return;
            }

            FileInfo fi = new FileInfo(curFlashVideo.FilePathAndName);

            if (!fi.Exists)
            {
                OnConvertStop(9999);
                return;
            }

            // The item is marked CONVERTING only once its file is known to exist.
            UpdateFlashVideoStatus(curFlashVideo, DownloadData.ResultStatus.CONVERTING);

            sFilenameFromHeader = fi.Name;
            // The file name is cut at the last occurrence of the marker, and the part before it is
            // passed to the encoder as the base name.
            sFilenameFromHeader = sFilenameFromHeader.Remove(sFilenameFromHeader.LastIndexOf(Ralbevel.ApplicationUtils.OlgNamesCDP.MarkupBB));

            AppHelper.Instance.Tracer.TraceEvent(TraceEventType.Verbose, 2000, string.Format("AddJobToConverter: {0}, {1}, {2}, {3}", curFlashVideo.FilePathAndName, sFilenameFromHeader, txtOutputPath.Text, convertFileExtension));

            // The job is queued and Run starts it; progress and the result come back through
            // OnConvertProgress and OnConvertStop.
            _batchEncoder.AddAudioFile(this, curFlashVideo.FilePathAndName, sFilenameFromHeader, txtOutputPath.Text, convertFileExtension, convertProfile, 0, 0);
            _batchEncoder.Run();
        }


        /// <summary>
        /// Maps encoder progress onto the current item's bar.
        /// </summary>
        public void OnConvertProgress(int iProgressValue, string outputfile)
        {
            // Reports are dropped once the control is unloaded or when no item is being converted.
            if (!IsLoaded)
                return;

            if (convertingVideo == null)
                return;

            //The conversion fills the last quarter of the progress bar
            if (75d + iProgressValue / 4d <= 100d)
            {
                // Encoder progress 60 gives 75 + 15 = 90.
                UpdateDownloadPercentage(convertingVideo, 75d + iProgressValue / 4d);
            }
            else
            {
                // Values above 100 would push the bar past full, so it is clamped here.
                UpdateDownloadPercentage(convertingVideo, 100);
            }
        }

        /// <summary>
        /// Records the encoder's result code for the current item, then either chains the next
        /// conversion or winds down for a cancel.
        /// </summary>
        public void OnConvertStop(int hrCode)
        {
            if (convertingVideo == null)
                return;

            // Code 1 means cancelled, any code above 1 means error, and 0 or below means success.
            if (hrCode == 1)
            {
                UpdateFlashVideoStatus(convertingVideo, DownloadData.ResultStatus.CONVERSIONCANCELED);
            }
            else if (hrCode > 1)
            {
                UpdateFlashVideoStatus(convertingVideo, DownloadData.ResultStatus.CONVERSIONERROR);
            }
            else
            {
                UpdateFlashVideoStatus(convertingVideo, DownloadData.ResultStatus.FINISHED);
                if (MessageBox.Show(CCAKNCMGLMPEEIIFOOGOCENFDMEPNKAPKEIG.IKPAANIOPDCBNEBKNFDCBNNKAHKJOHCKDBFD.CFOBBHEIGIIOHODFEJKFDNFONBELKEJBNGBF, CCAKNCMGLMPEEIIFOOGOCENFDMEPNKAPKEIG.IHFFONJNFDFLNLOJLDFMEFIPMBPFCOBFBODE.EOILAGBJMOLFFLOKBMCLGADKCLOMNMGECOBP, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    // The local reference is kept after removal, so the steps below still update
                    // this item.
                    _videoList.Remove(convertingVideo);
                }
            }

            // Without a cancel, every outcome fills the bar to 100, releases the current item and
            // starts the next waiting one.
            if (!cancelRequested)
            {
                UpdateDownloadPercentage(convertingVideo, 100);
                convertingVideo = null;
                StartNextConversion();
                return;
            }

            // During a cancel, a cancelled conversion goes back to DOWNLOADED at 75 percent, which
            // puts it back among the items StartNextConversion looks for.
            if (convertingVideo.StatusEnum == DownloadData.ResultStatus.CONVERSIONCANCELED)
            {
                UpdateFlashVideoStatus(convertingVideo, DownloadData.ResultStatus.DOWNLOADED);
                UpdateDownloadPercentage(convertingVideo, 75);
            }
            else if (convertingVideo.StatusEnum == DownloadData.ResultStatus.CONVERTING)
            {
                UpdateFlashVideoStatus(convertingVideo, DownloadData.ResultStatus.FINISHED);
                UpdateDownloadPercentage(convertingVideo, 100);
            }
            else if (convertingVideo.StatusEnum == DownloadData.ResultStatus.CONVERSIONERROR)
            {
                UpdateDownloadPercentage(convertingVideo, 100);
            }
            // The current item is released without calling StartNextConversion, so the queue stays
            // stopped during the cancel.
            convertingVideo = null;
        }
        #endregion

        #region Events

        /// <summary>
        /// The hint is visible only while the URL box is empty.
        /// </summary>
        private void txtVideoUrl_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (txtVideoUrl.Text != null && txtVideoUrl.Text.Length > 0)
                txtVideoUrlHint.Visibility = Visibility.Collapsed;
            else
                txtVideoUrlHint.Visibility = Visibility.Visible;
        }

        private void btnBrowseOutputPath_Click(object sender, RoutedEventArgs e)
        {
            var folderDialog = new System.Windows.Forms.FolderBrowserDialog();
            // The dialog opens on the current output folder only if that folder exists.
            if (Directory.Exists(txtOutputPath.Text))
            {
                folderDialog.SelectedPath = txtOutputPath.Text;
            }
            if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string sSelectedPath = folderDialog.SelectedPath;
                txtOutputPath.Text = sSelectedPath;
                // The chosen folder is saved to the registry under Settings/OutputPath as well as
                // shown in the box.
                AppHelper.Instance.SetRegistryString("Settings", "OutputPath", sSelectedPath);
            }
            folderDialog.Dispose();
        }
        #endregion
    }
}
