/*
 * Settings panel that loads each option from the registry section "MainWindow" when it is built
 * and writes the option back as soon as the user changes a control. Check boxes map to 0/1
 * integers. The ffmpeg path and the default quality map to strings. The parallel download count is
 * an integer picked from a combo whose list mixes translated label strings with the numbers 1 to
 * 10. The handleSelectionChanges flag separates user choices from selections the code makes
 * itself, so only user choices are saved. While the flyout element has zero height, saving a count
 * also grows it step by step through a BackgroundWorker.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.IO;
using System.ComponentModel;
using System.Threading;
using System.Collections.ObjectModel;

using Ralbevel.ApplicationUtils;
using Ralbevel.Localization;

namespace MovieSaver4
{
    /// <summary>
    /// Interaction logic for ucSettings.xaml
    /// </summary>
    public partial class ucSettings : UserControl
    {

        /// <summary>
        /// Taken from Application.Current.MainWindow; btnClose_Click uses it to slide back to the
        /// video list.
        /// </summary>
        private MainWindow mw;

        /// <summary>
        /// Combo source of 13 entries: the strings at indexes 0, 3 and 7 act as group labels, and
        /// the ints elsewhere are the selectable counts.
        /// </summary>
        private ObservableCollection<Object> parallelDownloadsItems;

        /// <summary>
        /// Worker of the current flyout animation; DoWork reports progress through this field and
        /// completion disposes it.
        /// </summary>
        private BackgroundWorker bw;


        /// <summary>
        /// False while the constructor or a language change sets the combo selection, so those
        /// selections neither save a count nor skip past labels.
        /// </summary>
        private bool handleSelectionChanges = false;

        public ucSettings()
        {
            this.InitializeComponent();

            this.mw = Application.Current.MainWindow as MainWindow;

            this.DataContext = new LanguageViewModel();

            // Each option is stored as an int where 1 means on. The third argument is used when
            // the value is absent, so only the update check defaults to on.
            this.checkAutoMaximize.IsChecked = AppHelper.Instance.GetRegistryInt("MainWindow", "MaximizeOnStartup", 0) == 1;
            this.checkMinimizeToTray.IsChecked = AppHelper.Instance.GetRegistryInt("MainWindow", "MinimizeToTray", 0) == 1;
            this.checkAutoUpdate.IsChecked = AppHelper.Instance.GetRegistryInt("MainWindow", "CheckForUpdatesOnStartup", 1) == 1;
            this.checkAutoDownload.IsChecked = AppHelper.Instance.GetRegistryInt("MainWindow", "DownloadOnStartup", 0) == 1;
            this.checkAutoRemoveFromList.IsChecked = AppHelper.Instance.GetRegistryInt("MainWindow", "AutoRemoveFromListAfterDownload", 0) == 1;

            string ffmpegPathReg = AppHelper.Instance.GetRegistryString("MainWindow", "FFmpegPath", null);
            // A stored path whose file no longer exists is not shown, which leaves the box empty
            // and the hint visible.
            if (ffmpegPathReg != null && File.Exists(ffmpegPathReg)) this.txtFFmpegPath.Text = ffmpegPathReg;

            this.parallelDownloadsItems = new ObservableCollection<Object>();

            int i;
            // The 13 slots must match the 13 assignments in FillParallelDownloadsItems, which writes by
            // index and would throw if the list were shorter.
            for (i = 0; i < 13; i++)
            {
                this.parallelDownloadsItems.Add(string.Empty);
            }

            this.FillParallelDownloadsItems();

            this.comboMaxParallelDownloads.ItemsSource = this.parallelDownloadsItems;

            // Example with the default 3: indexes 0 and 3 are strings, index 1 holds 1, index 2
            // holds 2 and index 4 holds 3, so index 4 is selected. A stored value outside 1 to 10
            // matches nothing and leaves the combo without a selection.
            int defaultMaxParallelDownloads = AppHelper.Instance.GetRegistryInt("MainWindow", "ParallelDownloads", 3);
            for (i = 0; i < this.parallelDownloadsItems.Count; i++)
            {
                if (!(this.parallelDownloadsItems[i] is int) || (int)this.parallelDownloadsItems[i] != defaultMaxParallelDownloads) continue;
                this.comboMaxParallelDownloads.SelectedIndex = i;
                break;
            }

            // Set last, so the selection made above is neither written back nor starts the flyout.
            this.handleSelectionChanges = true;

        }







        #region Control Events


        private void checkAutoMaximize_Checked(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool; only true stores 1, while false or an indeterminate
            // null stores 0.
            AppHelper.Instance.SetRegistryInt("MainWindow", "MaximizeOnStartup", this.checkAutoMaximize.IsChecked == true ? 1 : 0);
        }

        

        private void checkMinimizeToTray_Checked(object sender, RoutedEventArgs e)
        {
            AppHelper.Instance.SetRegistryInt("MainWindow", "MinimizeToTray", this.checkMinimizeToTray.IsChecked == true ? 1 : 0);
        }





        private void checkAutoDownload_Checked(object sender, RoutedEventArgs e)
        {
            AppHelper.Instance.SetRegistryInt("MainWindow", "DownloadOnStartup", this.checkAutoDownload.IsChecked == true ? 1 : 0);
        }


        private void checkAutoRemoveFromList_Checked(object sender, RoutedEventArgs e)
        {
            AppHelper.Instance.SetRegistryInt("MainWindow", "AutoRemoveFromListAfterDownload", this.checkAutoRemoveFromList.IsChecked == true ? 1 : 0);
        }


        private void checkAutoUpdate_Checked(object sender, RoutedEventArgs e)
        {
            AppHelper.Instance.SetRegistryInt("MainWindow", "CheckForUpdatesOnStartup", this.checkAutoUpdate.IsChecked == true ? 1 : 0);
        }



		private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // The qualities (VideositesQualities) are filled in once the video sites library has
            // started; until then there is nothing to store.
            if (this.comboBoxDesiredQuality.SelectedItem != null)
                AppHelper.Instance.SetRegistryString("MainWindow", "DefaultQuality", this.comboBoxDesiredQuality.SelectedItem.ToString());

            // The quality is saved before leaving, since this button is where the panel hands
            // control back to the video list.
            mw.SlideTo(this.mw.ctrlVideoList);
        }







        private void comboLanguage_SelectionChanged(object sender, SelectionChangedEventArgs eventArgs)
        {
            // The language binding may select before the constructor has made the list.
            if (this.parallelDownloadsItems == null) return;
            // Replacing the entries raises SelectionChanged and clears the selection. The flag keeps
            // those events from saving a value or redirecting the selection while the list is
            // rebuilt; the count chosen before is selected again.
            int selected = this.comboMaxParallelDownloads.SelectedIndex;
            this.handleSelectionChanges = false;
            this.FillParallelDownloadsItems();
            this.comboMaxParallelDownloads.SelectedIndex = selected;
            this.handleSelectionChanges = true;
        }


        /// <summary>
        /// Writes by index into the existing slots rather than clearing them, so the ints keep
        /// their positions. A saved SelectedIndex still points at the same count after the label
        /// strings are fetched again from TranslationManager in the current language.
        /// </summary>
        private void FillParallelDownloadsItems()
        {

            int index = 0;

            this.parallelDownloadsItems[index++] = TranslationManager.Instance.GetString("title");
            this.parallelDownloadsItems[index++] = 1;
            this.parallelDownloadsItems[index++] = 2;
            this.parallelDownloadsItems[index++] = TranslationManager.Instance.GetString("season");
            this.parallelDownloadsItems[index++] = 3;
            this.parallelDownloadsItems[index++] = 4;
            this.parallelDownloadsItems[index++] = 5;
            this.parallelDownloadsItems[index++] = TranslationManager.Instance.GetString("episode");
            this.parallelDownloadsItems[index++] = 6;
            this.parallelDownloadsItems[index++] = 7;
            this.parallelDownloadsItems[index++] = 8;
            this.parallelDownloadsItems[index++] = 9;
            this.parallelDownloadsItems[index++] = 10;
        }

		private void btnChangeFFmpegPath_Click(object sender, RoutedEventArgs e)
		{
			System.Windows.Forms.FileDialog fileDialog;

			fileDialog = new System.Windows.Forms.OpenFileDialog();

			fileDialog.CheckFileExists = true;
			fileDialog.CheckPathExists = true;
			fileDialog.DefaultExt = "exe";
			fileDialog.DereferenceLinks = true;
			fileDialog.Filter = "EXE files (*.exe)|*.exe|All files (*.*)|*.*";
			fileDialog.FilterIndex = 0;
			fileDialog.SupportMultiDottedExtensions = false;
			fileDialog.ValidateNames = true;
			fileDialog.Title = "settings_ffmpegpath";
			// The dialog opens in the folder of the ffmpeg file already set.
			if (File.Exists(this.txtFFmpegPath.Text)) fileDialog.InitialDirectory = Path.GetDirectoryName(this.txtFFmpegPath.Text);
			fileDialog.AddExtension = true;

			// Nothing is stored on Cancel. On OK, setting Text also raises
			// txtFFmpegPath_TextChanged, which hides the hint.
			if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				this.txtFFmpegPath.Text = fileDialog.FileName;
				AppHelper.Instance.SetRegistryString("MainWindow", "FFmpegPath", fileDialog.FileName);
			}

		}


		private void txtFFmpegPath_TextChanged(object sender, TextChangedEventArgs e)
		{
			// The hint is visible only while the path box is empty.
			if (this.txtFFmpegPath.Text != null && this.txtFFmpegPath.Text.Length > 0)
			{
				this.txtFFmpegHint.Visibility = Visibility.Collapsed;
			}
			else
			{
				this.txtFFmpegHint.Visibility = Visibility.Visible;
			}
		}


		private void comboMaxParallelDownloads_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (!this.handleSelectionChanges) return;

			if (this.comboMaxParallelDownloads.SelectedItem is int)
			{
				AppHelper.Instance.SetRegistryInt("MainWindow", "ParallelDownloads", (int)this.comboMaxParallelDownloads.SelectedItem);

				// A nonzero height means the flyout is growing or has grown, so the count is saved
				// without starting another worker. The animation stops at height 21, and only
				// height zero allows a new one.
				if (this.flyout.Height != 0) return;
				this.bw = new BackgroundWorker();
				this.bw.WorkerReportsProgress = true;
				this.bw.DoWork += bwforflyout_DoWork;
				this.bw.ProgressChanged += bwforflyout_ProgressChanged;
				this.bw.RunWorkerCompleted += bwforflyout_RunWorkerCompleted;
				this.bw.RunWorkerAsync();
			}
			else if (this.comboMaxParallelDownloads.SelectedItem is string)
			{
				// A label was picked, so the next entry is selected instead; no label is last, so
				// that entry is always a number. The new selection raises this handler again,
				// which saves the number. For example, picking index 3 moves to index 4, the count
				// 3.
				this.comboMaxParallelDownloads.SelectedIndex = this.comboMaxParallelDownloads.SelectedIndex + 1;
			}
		}


		private void bwforflyout_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			this.bw.Dispose();
		}

		private void bwforflyout_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// ProgressChanged runs on the UI thread, so the progress value can be assigned
			// directly as the flyout height.
			this.flyout.Height = e.ProgressPercentage;
		}

		private void bwforflyout_DoWork(object sender, DoWorkEventArgs e)
		{

			int i;

			// Twenty steps, from height 2 to 21 and 25 ms apart, take about half a second. The
			// sleep runs on the worker thread, so the UI stays responsive meanwhile.
			for (i = 2; i <= 21; i++)
			{
				this.bw.ReportProgress(i);
				Thread.Sleep(25);
			}

		}




		#endregion Control Events

	}
}
