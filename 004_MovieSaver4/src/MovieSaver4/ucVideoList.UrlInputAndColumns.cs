using static HiddenCalls;

namespace MovieSaver4 {
    
    
    /// <summary>
    /// ucVideoList
    /// </summary>
    public partial class ucVideoList : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string GetResourceString(int id) {
            return (string)MDKNOLMJIHAOOGKIBPAGIKFJHEMIPPOMFLDL.OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(id);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UserControl_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e) {
            // Any exception while resizing the column is swallowed.
            try {
            if (e.WidthChanged) { 
            // The whole width change goes to column 2, and the other columns keep their widths.
            // For example, growing from 800 to 950 widens column 2 by 150. A previous width of 0,
            // on the first layout, is skipped.
            if (e.PreviousSize.Width > 0) { this.gridViewColumn2.Width += (e.NewSize.Width - e.PreviousSize.Width); }; }
            } catch (System.Exception) { }
        }

        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void imageInvalidPath_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // Any failure here is ignored.
            try { string path = (string)ex(GetResourceString(3128), this.txtOutputPath.Text); ey(GetResourceString(3138), path); } catch { }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void txtVideoUrl_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            // Enter adds the typed URL, the same as the add button.
            if (e.Key == System.Windows.Input.Key.Return) { this.btnAddFlashVideo_Click( sender,  e); }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void txtVideoUrl_DragEnter(object sender, System.Windows.DragEventArgs e) {
            // Every line of the dropped text that holds a web URL is added, one at a time through
            // txtVideoUrl. The text box ends up with the last one.
            bool eventHandled = false;
            string[] formats = e.Data.GetFormats();
            if (formats.Length > 0) {
                if (e.Data.GetDataPresent(System.Windows.DataFormats.StringFormat)) {
                string str = (string) e.Data.GetData(System.Windows.DataFormats.StringFormat);
                using (System.IO.StringReader reader = new System.IO.StringReader(str)) {
                    string line = string.Empty;
                    while ((line = reader.ReadLine()) != null) {
                        string url = UrlHandler.ConvertUrl(line);
                        if (!string.IsNullOrEmpty(url)) {
                            this.txtVideoUrl.Text = url;
                            this.btnAddFlashVideo_Click(sender, null);
                            e.Handled = true;
                            eventHandled = true;
                        }
                    }
                }
                }
            }
            if (!eventHandled) {
                // Runs when the data held no text or no line held a web URL.
                dz(this.mainWindow, dy(av(), GetResourceString(984)));
            }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void listViewDownload_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            // The current width is the default when no width is stored. The (int) cast drops
            // fractions, so 120.7 is read back as 120.
            this.gridViewColumn1.Width = ((double)(Ralbevel.ApplicationUtils.AppHelper.Instance.GetRegistryInt(GetResourceString(758), GetResourceString(770), (int)this.gridViewColumn1.Width, null)));
            this.gridViewColumn2.Width = ((double)(Ralbevel.ApplicationUtils.AppHelper.Instance.GetRegistryInt(GetResourceString(758), GetResourceString(798), (int)this.gridViewColumn2.Width, null)));
            this.gridViewColumn3.Width = ((double)(Ralbevel.ApplicationUtils.AppHelper.Instance.GetRegistryInt(GetResourceString(758), GetResourceString(822), (int)this.gridViewColumn3.Width, null)));
            this.gridViewColumn4.Width = ((double)(Ralbevel.ApplicationUtils.AppHelper.Instance.GetRegistryInt(GetResourceString(758), GetResourceString(850), (int)this.gridViewColumn4.Width, null)));
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ImageAdd_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            bool eventHandled = false;
            // Every clipboard line that holds a web URL is added, the same as a drop.
            if (System.Windows.Clipboard.ContainsText()) {
            using (System.IO.StringReader reader = new System.IO.StringReader( System.Windows.Clipboard.GetText())) {
                string line = string.Empty;
                while ((line = reader.ReadLine()) != null) {
                    string url = UrlHandler.ConvertUrl(line);
                    if (!string.IsNullOrEmpty(url)) {
                        eventHandled = true;
                        this.txtVideoUrl.Text = url;
                        this.btnAddFlashVideo_Click(sender, e);
                    }
                }
            }
            }
            if (!eventHandled) {
                dz(this.mainWindow, dy(av(), GetResourceString(984)));
            }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            this.mainWindow.Closing += this.MainWindow_Closing;
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            // Column widths are saved when the main window closes, and listViewDownload_Loaded
            // restores them.
            this.SaveColumnWidths();
        }
    }
}
