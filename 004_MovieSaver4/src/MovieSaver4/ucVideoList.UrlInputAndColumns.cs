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
            try {
            #line 1102 "..\..\ucVideoList.xaml"
            if (e.WidthChanged) { 
            #line default
            #line hidden
            #line 1102 "..\..\ucVideoList.xaml"
            if (e.PreviousSize.Width > 0) { this.gridViewColumn2.Width += (e.NewSize.Width - e.PreviousSize.Width); }; }
            #line default
            #line hidden
            } catch (System.Exception) { }
        }

        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void imageInvalidPath_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            try { string path = (string)ex(GetResourceString(3128), this.txtOutputPath.Text); ey(GetResourceString(3138), path); } catch { }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void txtVideoUrl_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            #line 3118 "..\..\ucVideoList.xaml"
            if (e.Key == System.Windows.Input.Key.Return) { this.btnAddFlashVideo_Click( sender,  e); }
            
            #line default
            #line hidden
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void txtVideoUrl_DragEnter(object sender, System.Windows.DragEventArgs e) {
            #line 1179 "..\..\ucVideoList.xaml"
            bool eventHandled = false;
            
            #line default
            #line hidden
            
            string[] formats = e.Data.GetFormats();
            
            #line 1183 "..\..\ucVideoList.xaml"
            if (formats.Length > 0) {
            
            #line default
            #line hidden
                if (e.Data.GetDataPresent(System.Windows.DataFormats.StringFormat)) {
            #line 1190 "..\..\ucVideoList.xaml"
                string str = (string) e.Data.GetData(System.Windows.DataFormats.StringFormat);
            
            #line default
            #line hidden
            #line 1192 "..\..\ucVideoList.xaml"
                using (System.IO.StringReader reader = new System.IO.StringReader(str)) {
            
            #line default
            #line hidden
            #line 1193 "..\..\ucVideoList.xaml"
                    string line = string.Empty;
            
            #line default
            #line hidden
            #line 1194 "..\..\ucVideoList.xaml"
                    while ((line = reader.ReadLine()) != null) {
            
            #line default
            #line hidden
            #line 1195 "..\..\ucVideoList.xaml"
                        string url = UrlHandler.ConvertUrl(line);
            
            #line default
            #line hidden
            #line 1196 "..\..\ucVideoList.xaml"
                        if (!string.IsNullOrEmpty(url)) {
            
            #line default
            #line hidden
            #line 1197 "..\..\ucVideoList.xaml"
                            this.txtVideoUrl.Text = url;
            
            #line default
            #line hidden
            #line 1198 "..\..\ucVideoList.xaml"
                            this.btnAddFlashVideo_Click(sender, null);
            
            #line default
            #line hidden
            #line 1199 "..\..\ucVideoList.xaml"
                            e.Handled = true;
            
            #line default
            #line hidden
            #line 1200 "..\..\ucVideoList.xaml"
                            eventHandled = true;
            
            #line default
            #line hidden
            #line 1202 "..\..\ucVideoList.xaml"
                        }
            
            #line default
            #line hidden
            #line 1203 "..\..\ucVideoList.xaml"
                    }
            
            #line default
            #line hidden
            #line 1204 "..\..\ucVideoList.xaml"
                }
            
            #line default
            #line hidden
                }
            #line 1205 "..\..\ucVideoList.xaml"
            }
            
            #line default
            #line hidden
            if (!eventHandled) {
                dz(this.mainWindow, dy(av(), GetResourceString(984)));
            }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void listViewDownload_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            this.gridViewColumn1.Width = ((double)(Ralbevel.ApplicationUtils.AppHelper.Instance.GetRegistryInt(GetResourceString(758), GetResourceString(770), (int)this.gridViewColumn1.Width, null)));
            this.gridViewColumn2.Width = ((double)(Ralbevel.ApplicationUtils.AppHelper.Instance.GetRegistryInt(GetResourceString(758), GetResourceString(798), (int)this.gridViewColumn2.Width, null)));
            this.gridViewColumn3.Width = ((double)(Ralbevel.ApplicationUtils.AppHelper.Instance.GetRegistryInt(GetResourceString(758), GetResourceString(822), (int)this.gridViewColumn3.Width, null)));
            this.gridViewColumn4.Width = ((double)(Ralbevel.ApplicationUtils.AppHelper.Instance.GetRegistryInt(GetResourceString(758), GetResourceString(850), (int)this.gridViewColumn4.Width, null)));
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ImageAdd_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            #line 1209 "..\..\ucVideoList.xaml"
            bool eventHandled = false;
            
            #line default
            #line hidden
            
            if (System.Windows.Clipboard.ContainsText()) {
            #line 1210 "..\..\ucVideoList.xaml"
            using (System.IO.StringReader reader = new System.IO.StringReader( System.Windows.Clipboard.GetText())) {
            
            #line default
            #line hidden
            #line 1211 "..\..\ucVideoList.xaml"
                string line = string.Empty;
            
            #line default
            #line hidden
            #line 1212 "..\..\ucVideoList.xaml"
                while ((line = reader.ReadLine()) != null) {
            
            #line default
            #line hidden
            #line 1213 "..\..\ucVideoList.xaml"
                    string url = UrlHandler.ConvertUrl(line);
            
            #line default
            #line hidden
            #line 1214 "..\..\ucVideoList.xaml"
                    if (!string.IsNullOrEmpty(url)) {
            
            #line default
            #line hidden
                        eventHandled = true;
            #line 1215 "..\..\ucVideoList.xaml"
                        this.txtVideoUrl.Text = url;
            
            #line default
            #line hidden
            #line 1216 "..\..\ucVideoList.xaml"
                        this.btnAddFlashVideo_Click(sender, e);
            
            #line default
            #line hidden
            #line 1219 "..\..\ucVideoList.xaml"
                    }
            
            #line default
            #line hidden
            #line 1220 "..\..\ucVideoList.xaml"
                }
            
            #line default
            #line hidden
            #line 1221 "..\..\ucVideoList.xaml"
            }
            
            #line default
            #line hidden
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
            #line 1103 "..\..\ucVideoList.xaml"
            this.SaveColumnWidths();
            
            #line default
            #line hidden
        }
    }
}
