/*
 * Handles the download list's context-menu commands, its keyboard shortcuts and the MP3 option
 * checkbox for the video list control. Commands that remove entries act on the shared _videoList
 * collection instead of on listViewDownload.Items, while the status-based commands change the
 * video objects in place. Export writes one line per video, holding the page URL and file name
 * separated by a semicolon, to a .mj file. Import reads such a file and passes each line's URL to
 * ParseUrl. Both dialogs remember their folder in the registry value videourldirectory, so export
 * and import start in the same directory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using Ralbevel.ApplicationUtils;

namespace MovieSaver4
{
    ///<summary>
	/// Interaction logic for ucVideoList.xaml.
	/// </summary>
    public partial class ucVideoList : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void checkBoxConvertMP3_Checked(object sender, global::System.Windows.RoutedEventArgs e)
        {
	        // IsChecked is nullable, so the condition is true only for a checked box. Both
	        // unchecked and indeterminate store 0 under Config/ConvertToMP3.
	        bool? decide = checkBoxConvertMP3.IsChecked;
	        if (decide.GetValueOrDefault() && decide.HasValue)
		        AppHelper.Instance.SetRegistryInt("Config", "ConvertToMP3", 1);
	        else
		        AppHelper.Instance.SetRegistryInt("Config", "ConvertToMP3", 0);
        }

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void listViewDownload_ContextMenu_ContextMenuOpening(object sender, global::System.Windows.Controls.ContextMenuEventArgs e)
        {
            // One rule drives all three items: with one or more rows selected they are all
            // enabled, and with zero selected they are all disabled.
            if (listViewDownload.SelectedItems.Count != 0)
            {
                menuOpenBrowser.IsEnabled = true;
                menuDelete.IsEnabled = true;
                menuDeleteAll.IsEnabled = true;
            }
            else
            {
                menuOpenBrowser.IsEnabled = false;
                menuDelete.IsEnabled = false;
                menuDeleteAll.IsEnabled = false;
            }
        }

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void listViewDownload_KeyDown(object sender, global::System.Windows.Input.KeyEventArgs e)
        {
            // Ctrl+O is checked before the context-menu test, so it opens the selected video even
            // when the menu is closed.
            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.O)
                OpenVideo(null, null);

            // Every shortcut below works only while the context menu is open. The handlers are
            // called with null sender and args, which they do not read.
            if (!listViewDownload_ContextMenu.IsOpen)
                return;

            // Delete is matched without a modifier check. With Ctrl held, this branch and the
            // clear branch below both run.
            if (e.Key == Key.Delete)
                menuDelete_Click(null, null);

            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.Delete)
                menuClear_Click(null, null);

            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.A)
                listViewDownload.SelectAll();

            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.E)
                menuExport_Click(null, null);

            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.I)
                menuImport_Click(null, null);
        }

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OpenVideo(object sender, global::System.Windows.RoutedEventArgs e)
        {
	        if (listViewDownload.SelectedItems.Count <= 0)
		        return;
	        try
	        {
		        // SelectedItem is a single item, so when several rows are selected only that one
		        // is opened. Any exception from starting the process is swallowed and nothing is
		        // shown.
		        var ff = (DownloadData.FlashVideo)listViewDownload.SelectedItem;
		        string fn = ff.InputUrl;
		        Process p = new Process();
		        p.StartInfo.FileName = fn;
		        p.Start();
	        }
	        catch
	        {
	        }
        }

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void menuCleanup_Click(object sender, global::System.Windows.RoutedEventArgs e)
        {
	        if (listViewDownload.SelectedItems.Count <= 0)
		        return;
	        // Matches are collected first and removed afterwards, so _videoList does not change
	        // while listViewDownload.Items is being enumerated.
	        var arrVideos = new ArrayList();
	        foreach (DownloadData.FlashVideo ff in listViewDownload.Items)
	        {
		        // The filter looks at every entry in the list. The selection only decides whether
		        // the command runs, and every FINISHED video is removed.
		        if (ff.StatusEnum == DownloadData.ResultStatus.FINISHED)
			        arrVideos.Add(ff);
	        }
	        for (int i = 0; i < arrVideos.Count; ++i)
		        _videoList.Remove((DownloadData.FlashVideo)arrVideos[i]);
        }

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void menuRetry_Click(object sender, global::System.Windows.RoutedEventArgs e)
        {
	        if (listViewDownload.SelectedItems.Count <= 0)
                return;
	        // Each video in a canceled or error state, for download or for conversion, is reset to
	        // PENDING with progress 0. Videos in other states are left as they are.
	        foreach (DownloadData.FlashVideo ff in listViewDownload.Items)
	        {
		        if (ff.StatusEnum == DownloadData.ResultStatus.DOWNLOADCANCELED ||
		            ff.StatusEnum == DownloadData.ResultStatus.DOWNLOADERROR ||
		            ff.StatusEnum == DownloadData.ResultStatus.CONVERSIONCANCELED ||
		            ff.StatusEnum == DownloadData.ResultStatus.CONVERSIONERROR)
		        {
			        ff.ProgressValue = 0d;
			        ff.StatusEnum = DownloadData.ResultStatus.PENDING;
		        }
	        }
        }

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void menuExport_Click(object sender, global::System.Windows.RoutedEventArgs e)
        {
	        if (listViewDownload.SelectedItems.Count <= 0)
		        return;
	        SaveFileDialog objSFD = new SaveFileDialog();
	        string initDir = AppHelper.Instance.GetRegistryString("Config", "videourldirectory");
	        // The stored folder is used only if it still exists. Otherwise the dialog opens in its
	        // default location.
	        if (Directory.Exists(initDir))
		        objSFD.InitialDirectory = initDir;
	        objSFD.Filter = "MovieJack Video-Urls (*.mj)|*.mj";
	        try
	        {
		        // FindResource throws when the DialogTitle key is missing. That case logs a
		        // warning and falls back to the literal title.
		        objSFD.Title = (string)Application.Current.FindResource("DialogTitle");
	        }
	        catch (System.Exception ex)
            {
                AppHelper.Instance.Tracer.TraceEvent(TraceEventType.Warning, 0, ex.Message);
                objSFD.Title = "MovieJack";
            }
	        // The suggested name is the prefix plus the local time formatted as yyyyMMdd_HHmmss,
	        // so repeated exports get distinct default names.
	        objSFD.FileName = "MovieJack_" + DateTime.Now.ToString("yyyyMMdd_HHmmss");
	        bool? dialogResult = objSFD.ShowDialog(mainWindow);
	        // ShowDialog returns false or null when the user cancels, and both cases leave without
	        // writing.
	        if (!dialogResult.HasValue || !dialogResult.Value)
		        return;

	        string fileName = objSFD.FileName;
	        string directory = System.IO.Path.GetDirectoryName(fileName);
	        // The folder is saved before the file is written, so the next export or import dialog
	        // starts there.
	        AppHelper.Instance.SetRegistryString("Config", "videourldirectory", directory);
	        if (!Directory.Exists(directory))
		        Directory.CreateDirectory(directory);

	        // The writer replaces any existing file. Each line is the VideoPageUrl from the Result
	        // cast to IVideositesSearchResultInternal, a semicolon, then FileName, and the loop
	        // covers every list item.
	        using (StreamWriter writer = new StreamWriter(fileName))
	        {
		        foreach (DownloadData.FlashVideo ff in listViewDownload.Items)
			        writer.WriteLine(((SolteVan.Internals.IVideositesSearchResultInternal)ff.Result).VideoPageUrl + ";" + ff.FileName);
	        }
        }

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void menuImport_Click(object sender, global::System.Windows.RoutedEventArgs e)
        {
	        OpenFileDialog objOFD = new OpenFileDialog();
	        string initDir = AppHelper.Instance.GetRegistryString("Config", "videourldirectory");
	        if (Directory.Exists(initDir))
		        objOFD.InitialDirectory = initDir;
	        objOFD.Filter = "MovieJack Video-Urls (*.mj)|*.mj";
	        // Only one file can be chosen, so each import reads a single list.
	        objOFD.Multiselect = false;
	        try
	        {
		        objOFD.Title = (string)Application.Current.FindResource("DialogTitle");
	        }
	        catch (System.Exception ex)
	        {
		        AppHelper.Instance.Tracer.TraceEvent(TraceEventType.Warning, 0, ex.Message);
		        objOFD.Title = "MovieJack";
	        }
	        bool? dialogResult = objOFD.ShowDialog(mainWindow);
	        if (!dialogResult.HasValue || !dialogResult.Value)
		        return;

	        string fileName = objOFD.FileName;
	        using (StreamReader reader = new StreamReader(fileName))
	        {
		        string line;
		        while ((line = reader.ReadLine()) != null)
		        {
			        // Only the first field is used, and the file name after the semicolon is
			        // ignored on import.
			        string[] parts = line.Split(new char[] { ';' });
			        if (parts.Length <= 0)
				        continue;
			        // The prefix test is case-insensitive and also accepts https. Blank lines and
			        // lines without a URL in front are skipped.
			        if (!parts[0].ToLower().StartsWith("http"))
				        continue;
			        ParseUrl(parts[0]);
		        }
	        }
        }

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void menuDelete_Click(object sender, global::System.Windows.RoutedEventArgs e)
        {
	        if (listViewDownload.SelectedItems.Count <= 0)
		        return;
	        // The selection is copied first because removing from _videoList can change
	        // SelectedItems while it is being enumerated.
	        var arrVideos = new ArrayList();
	        foreach (DownloadData.FlashVideo ff in listViewDownload.SelectedItems)
		        arrVideos.Add(ff);
	        for (int i = 0; i < arrVideos.Count; ++i)
		        _videoList.Remove((DownloadData.FlashVideo)arrVideos[i]);
        }

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void menuClear_Click(object sender, global::System.Windows.RoutedEventArgs e)
        {
	        // Clear removes every entry, whatever its selection or status, and asks for no
	        // confirmation.
	        _videoList.Clear();
        }
	}
}
