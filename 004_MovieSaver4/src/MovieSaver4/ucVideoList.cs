/*
 * Holds the download list of a WPF user control and connects it to a video-site library and a
 * batch encoder. The constructor restores saved settings: the MP3 option, an output folder with
 * fallbacks, the ffmpeg path and the parallel download count. It also subscribes to every library
 * event before initialising the library, and posts each event onto the UI thread in order. Encoder
 * settings are applied only when the control loads, which is after the constructor has created the
 * encoder. Helper methods scan the shared item collection for download or convert states, swap the
 * start and cancel buttons, and check that the output folder can be written.
 */
using DownloadData;
using Ralbevel.ApplicationUtils;
using HDX4MediaConverter2;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace MovieSaver4
{
    /// <summary>
    /// Interaction logic for ucVideoList.xaml
    /// </summary>
    public partial class ucVideoList : UserControl
    {
        //***********************************************************************************
        //*
        //* PRIVATE MEMBERS
        //*
        //***********************************************************************************
        #region Privat members
        private MainWindow mainWindow;
        /// <summary>
        /// Library object whose events drive the list. Every handler the constructor attaches
        /// re-posts to the dispatcher, so list items are only changed on the UI thread.
        /// </summary>
        private SolteVan.IVideosites _objVideosites;
        /// <summary>
        /// Created late in the constructor, but configured by a Loaded handler, which runs after
        /// construction finishes.
        /// </summary>
        private BatchEncoder _batchEncoder;
        private string logFileFallback;
        private string tooltipCss;
        private DownloadData.FlashVideo convertingVideo;
        /// <summary>
        /// Taken from the list view's ItemsSource at the end of the constructor. IsDownloading and
        /// IsConverting walk this collection, and it is null if ItemsSource is not an
        /// ObservableCollection&lt;FlashVideo&gt;.
        /// </summary>
        private ObservableCollection<FlashVideo> _videoList;
        private bool cancelRequested;
        // format and profile of the MP3 conversion (the converter picks the encoder by extension)
        private string convertFileExtension = "mp3";
        private string convertProfile = "mp3";
        #endregion
        //***********************************************************************************
        //*
        //* PRIVATE METHODS
        //*
        //***********************************************************************************
        #region Private methods
        //-----------------------------------------------------------------------------------
        //-
        //- constructor, destructor
        //-
        //-----------------------------------------------------------------------------------
        #region constructor, destructor
        public ucVideoList()
        {
            // default log file
            logFileFallback = "FLVConvertList.txt";

            // Must run before the named controls are used below, because they are created by this
            // call.
            InitializeComponent();

            this.Loaded += UserControl_Loaded;

            // get reference to MainWindow object
            mainWindow = Application.Current.MainWindow as MainWindow;

            // Makes XAML bindings resolve against this control's own members.
            DataContext = this;

            //
            // Option handling
            //
            switch (AppHelper.Instance.GetRegistryInt("Config", "ConvertToMP3", 1))
            {
                // Only the stored value 1 checks the box, and 1 is also the default when the key
                // is missing. Any other value, such as 0 or 2, leaves it unchecked.
                case 1:
                    checkBoxConvertMP3.IsChecked = true;
                    break;
                default:
                    checkBoxConvertMP3.IsChecked = false;
                    break;
            }

            // default output path
            string strVideosPath = AppHelper.Instance.GetRegistryString("Settings", "OutputPath");
            // The saved path is used only if it is set and still exists. Otherwise the Videos
            // folder is tried, then the Documents folder.
            if (strVideosPath != null && Directory.Exists(strVideosPath))
            {
                txtOutputPath.Text = strVideosPath;
            }
            else
            {
                try
                {
                    strVideosPath = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
                }
                catch (Exception)
                {
                    strVideosPath = null;
                }
                // An empty or one-character result, or a failure above, is treated as having no
                // Videos folder.
                if (strVideosPath == null || strVideosPath.Length <= 1)
                {
                    strVideosPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                txtOutputPath.Text = strVideosPath;
            }

            // get optional ffmpeg path
            string strFfmpeg = AppHelper.Instance.GetRegistryString("MainWindow", "FFmpegPath", string.Empty);

            // get max parallel downloads from settings
            int iMaxParallelDownloads = AppHelper.Instance.GetRegistryInt("MainWindow", "ParallelDownloads", 3);

            // init videosites object
            _objVideosites = new SolteVan.Videosites();
            // The library raises its events on worker threads: they are handled on the UI thread, in order.
            _objVideosites.OnProgress += (p, i, r, d, b, t, f) => Dispatcher.BeginInvoke(new Action(() => OnDownloadProgress(p, i, r, d, b, t, f)));
            _objVideosites.OnSearch += (p, i, r, d, c, t) => Dispatcher.BeginInvoke(new Action(() => OnSearchResultAvailable(p, i, r, d, c, t)));
            _objVideosites.OnInit += (ok, x) => Dispatcher.BeginInvoke(new Action(() => HandleOnInit(ok, x)));
            _objVideosites.OnSearchFinished += (p, i, x) => Dispatcher.BeginInvoke(new Action(() => OnSearchFinished(p, i, x)));
            _objVideosites.OnSearchCancelled += (p, i) => Dispatcher.BeginInvoke(new Action(() => OnSearchCancelled(p, i)));
            // Warnings and download cancellations both go to OnDownloadError with the same four
            // arguments, so that handler serves both cases.
            _objVideosites.OnWarning += (p, i, r, x) => Dispatcher.BeginInvoke(new Action(() => OnDownloadError(p, i, r, x)));
            _objVideosites.OnError += (p, i, x) => Dispatcher.BeginInvoke(new Action(() => OnSearchError(p, i, x)));
            _objVideosites.OnDownloadFinished += (p, i, r, l) => Dispatcher.BeginInvoke(new Action(() => OnDownloadFinished(p, i, r, l)));
            _objVideosites.OnDownloadCancelled += (p, i, r, x) => Dispatcher.BeginInvoke(new Action(() => OnDownloadError(p, i, r, x)));
            // Handlers are attached first, so an OnInit raised by initialisation reaches
            // HandleOnInit.
            InitializeVideositesLibrary(strFfmpeg, iMaxParallelDownloads);

            // The ffmpeg path and parallel count are captured here and applied on load. Loaded
            // handlers run in subscription order, so this one runs after UserControl_Loaded, and
            // _batchEncoder has been assigned by then.
            this.Loaded += new RoutedEventHandler(delegate
            {
                _batchEncoder.FfmpegPath = strFfmpeg;
                _batchEncoder.MaxParallelOperations = iMaxParallelDownloads;
            });

            //
            // tooltip style
            //
            using (Stream manifestResourceStream = GetType().Assembly.GetManifestResourceStream("MovieSaver4.Resources.tooltip.css"))
            {
                // Reads the embedded stylesheet into a string. If the resource name does not
                // match, the stream is null and the StreamReader constructor throws.
                using (StreamReader streamReader = new StreamReader(manifestResourceStream))
                {
                    tooltipCss = streamReader.ReadToEnd();
                }
            }

            // create MediaConverter object for videosites
            _batchEncoder = new BatchEncoder();

            // video list
            _videoList = listViewDownload.ItemsSource as ObservableCollection<FlashVideo>;
        }
        #endregion
        //-----------------------------------------------------------------------------------
        //-
        //- private methods
        //-
        //-----------------------------------------------------------------------------------
        #region private methods

        //
        // store column widths of the download list
        //
        private void SaveColumnWidths()
        {
            // The casts drop fractions, so a width of 120.7 is stored as 120.
            AppHelper.Instance.SetRegistryInt("MovieSaver4.ucVideoList.Columns", "Column1Width", (int)gridViewColumn1.Width);
            AppHelper.Instance.SetRegistryInt("MovieSaver4.ucVideoList.Columns", "Column2Width", (int)gridViewColumn2.Width);
            AppHelper.Instance.SetRegistryInt("MovieSaver4.ucVideoList.Columns", "Column3Width", (int)gridViewColumn3.Width);
            AppHelper.Instance.SetRegistryInt("MovieSaver4.ucVideoList.Columns", "Column4Width", (int)gridViewColumn4.Width);
        }

        //
        // set selected entry in quality combo
        //
        private void HandleOnInit(bool success, SolteVan.Exceptions.VideositesException exception)
        {
            SolteVan.VideositesQualities[] aviableQualities;
            string videoQuality;
            string message;

            // success
            if (success == true)
            {
                // qualities not set yet?
                if (mainWindow.ctrlSettings.comboBoxDesiredQuality.ItemsSource == null)
                {
                    // fill combobox with quality settings
                    aviableQualities = _objVideosites.AviableQualities;
                    // The combo is filled only while its ItemsSource is still null, so a later
                    // successful init does not reset the user's selection.
                    mainWindow.ctrlSettings.comboBoxDesiredQuality.ItemsSource = aviableQualities;

                    // get default video format
                    videoQuality = AppHelper.Instance.GetRegistryString("MainWindow", "DefaultQuality", SolteVan.VideositesQualities.FULL_HA.ToString());
                    // Each quality's name is compared case-insensitively with the stored default,
                    // which is FULL_HA when unset. A match sets SelectedIndex only if the combo
                    // already holds more than i items.
                    for (int i = 0; i < aviableQualities.Length; i++)
                    {
                        if (videoQuality.ToLower().Equals(aviableQualities[i].ToString().ToLower()) == true)
                        {
                            if (mainWindow.ctrlSettings.comboBoxDesiredQuality.Items.Count > i)
                            {
                                mainWindow.ctrlSettings.comboBoxDesiredQuality.SelectedIndex = i;
                            }
                        }
                    }
                }
            }
            // error
            else
            {
                // The exception detail is not shown; a localized resource string is written to the
                // main window's status text instead.
                message = (string)Application.Current.FindResource("strVideositesInitError");
                mainWindow.StatusText = message;
            }
        }

        //
        // enable or disable main controls
        //
        private void SetControlsEnabled(bool enable)
        {
            // The start and cancel buttons swap visibility, so exactly one of them is visible. The
            // context menu and the MP3 option stay locked while work runs.
            if (enable)
            {
                listViewDownload_ContextMenu.IsEnabled = true;
                checkBoxConvertMP3.IsEnabled = true;
                btnStartDownload.Visibility = Visibility.Visible;
                btnCancelDownload.Visibility = Visibility.Collapsed;
            }
            else
            {
                listViewDownload_ContextMenu.IsEnabled = false;
                checkBoxConvertMP3.IsEnabled = false;
                btnStartDownload.Visibility = Visibility.Collapsed;
                btnCancelDownload.Visibility = Visibility.Visible;
            }
        }

        //
        // delete file, returns false if that fails
        //
        private bool TryDeleteFile(string fileName)
        {
            try
            {
                // DeleteOnClose has the system delete the file when the handle closes. ReadWrite
                // sharing lets the file open even if others hold it for writing. Any exception,
                // such as a missing file, a lock or denied access, yields false.
                FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1, FileOptions.DeleteOnClose);

                fileStream.Close();

                return true;
            }
            catch
            {
                return false;
            }
        }

        //
        // get DownloadData.FlashVideo object by IVideositesSearchResult object
        //
        private FlashVideo GetVideoByPage(SolteVan.IVideositesSearchResult page)
        {
            // Matches on the Result reference and returns the first hit, or null when no item
            // holds that search result.
            var tmpCollection = listViewDownload.ItemsSource as ObservableCollection<FlashVideo>;
            foreach (FlashVideo tmpVideo in tmpCollection)
            {
                if (tmpVideo.Result == page)
                {
                    return tmpVideo;
                }
            }

            return null;
        }

        //
        // is one element downloading
        //
        private bool IsDownloading()
        {
            FlashVideo fiTmp;

            // Stops at the first DOWNLOADING item. An empty list gives false.
            for (System.Collections.IEnumerator enumerator = _videoList.GetEnumerator(); enumerator.MoveNext(); )
            {
                fiTmp = (DownloadData.FlashVideo)enumerator.Current;

                if (fiTmp.StatusEnum == DownloadData.ResultStatus.DOWNLOADING)
                {
                    return true;
                }
            }
            return false;
        }

        //
        // is one element converting
        //
        private bool IsConverting()
        {
            DownloadData.FlashVideo fiTmp;

            for (System.Collections.IEnumerator enumerator = _videoList.GetEnumerator(); enumerator.MoveNext(); )
            {
                fiTmp = (DownloadData.FlashVideo)enumerator.Current;

                // Same scan as IsDownloading, but for CONVERTING, and it also returns false on an
                // empty list.
                if (fiTmp.StatusEnum == DownloadData.ResultStatus.CONVERTING)
                {
                    return true;
                }
            }
            return false;
        }

        private void UpdateDownloadPercentage(FlashVideo video, double percent)
        {
            // Writes the percentage straight onto the item, so any binding on ProgressValue shows
            // the new value.
            video.ProgressValue = percent;
        }

        private void UpdateFlashVideoStatus(FlashVideo video, DownloadData.ResultStatus status)
        {
            video.StatusEnum = status;
        }

        //
        // after a download has ended: show the list anew and start the next waiting item
        //
        private void RefreshVideoList()
        {
            // Redraws all items so their changed values appear, then tries to start the next
            // waiting download.
            listViewDownload.Items.Refresh();
            StartNextDownload();
        }

        private void OnAllConversionsFinished()
        {
            // Once the encoder reports that all conversions are done, control passes to
            // CheckAllVideosProcessed.
            CheckAllVideosProcessed();
        }

        //
        // can a file be written into the folder
        //
        private bool IsOutputFolderWritable(string path)
        {
            // A random name keeps the probe from clashing with existing files.
            string testFile = Path.Combine(path, Path.GetRandomFileName());
            try
            {
                File.Create(testFile).Close();
            }
            catch
            {
                return false;
            }
            // The folder counts as writable only if the create and the delete both succeed. For
            // example, a folder that allows creating but not deleting gives false.
            return TryDeleteFile(testFile);
        }
        #endregion
        #endregion
    }
}
