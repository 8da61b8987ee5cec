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
        private void UserControl_SizeChanged(object e, System.Windows.SizeChangedEventArgs o) {
            try {
            #line 1102 "..\..\ucVideoList.xaml"
            if (o.WidthChanged) { 
            #line default
            #line hidden
            #line 1102 "..\..\ucVideoList.xaml"
            if (o.PreviousSize.Width > 0) { this.KPINAONMOCONDHKLAILDNALDIBNCKKIJEDAJ.Width += (o.NewSize.Width - o.PreviousSize.Width); }; }
            #line default
            #line hidden
            } catch (System.Exception) { }
        }

        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void imageInvalidPath_MouseLeftButtonUp(object e, System.Windows.Input.MouseButtonEventArgs o) {
            try { string path = (string)ex(GetResourceString(3128), this.txtOutputPath.Text); ey(GetResourceString(3138), path); } catch { }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void txtVideoUrl_KeyDown(object e, System.Windows.Input.KeyEventArgs o) {
            #line 3118 "..\..\ucVideoList.xaml"
            if (o.Key == System.Windows.Input.Key.Return) { this.OOJFGINOGIEGGINEIAJNLJAIGAGBJGHGPHHP( e,  o); }
            
            #line default
            #line hidden
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void txtVideoUrl_DragEnter(object e, System.Windows.DragEventArgs o) {
            #line 1179 "..\..\ucVideoList.xaml"
            bool eventHandled = false;
            
            #line default
            #line hidden
            
            string[] formats = o.Data.GetFormats();
            
            #line 1183 "..\..\ucVideoList.xaml"
            if (formats.Length > 0) {
            
            #line default
            #line hidden
                if (o.Data.GetDataPresent(System.Windows.DataFormats.StringFormat)) {
            #line 1190 "..\..\ucVideoList.xaml"
                string str = (string) o.Data.GetData(System.Windows.DataFormats.StringFormat);
            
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
                            this.OOJFGINOGIEGGINEIAJNLJAIGAGBJGHGPHHP(e, null);
            
            #line default
            #line hidden
            #line 1199 "..\..\ucVideoList.xaml"
                            o.Handled = true;
            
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
                dz(this.JFAOFCGEALJMJPIBPEGMPBPKHHEGKAMHIFMC, dy(av(), GetResourceString(984)));
            }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void listViewDownload_Loaded(object e, System.Windows.RoutedEventArgs o) {
            this.CMGJAHLPOOLIDICKLFKGJBKLMOPFFLNMMLHD.Width = ((double)(Ralbevel.ApplicationUtils.AppHelper.Instance.GetRegistryInt(GetResourceString(758), GetResourceString(770), (int)this.CMGJAHLPOOLIDICKLFKGJBKLMOPFFLNMMLHD.Width, null)));
            this.KPINAONMOCONDHKLAILDNALDIBNCKKIJEDAJ.Width = ((double)(Ralbevel.ApplicationUtils.AppHelper.Instance.GetRegistryInt(GetResourceString(758), GetResourceString(798), (int)this.KPINAONMOCONDHKLAILDNALDIBNCKKIJEDAJ.Width, null)));
            this.BPAKAAFJFFNAGLOGPHKOPDNKHAMOLDBAJMCO.Width = ((double)(Ralbevel.ApplicationUtils.AppHelper.Instance.GetRegistryInt(GetResourceString(758), GetResourceString(822), (int)this.BPAKAAFJFFNAGLOGPHKOPDNKHAMOLDBAJMCO.Width, null)));
            this.JICDIFHHAMMHFNLJGCGBHBOIJMDJOJJOHHJK.Width = ((double)(Ralbevel.ApplicationUtils.AppHelper.Instance.GetRegistryInt(GetResourceString(758), GetResourceString(850), (int)this.JICDIFHHAMMHFNLJGCGBHBOIJMDJOJJOHHJK.Width, null)));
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
                        this.OOJFGINOGIEGGINEIAJNLJAIGAGBJGHGPHHP(sender, e);
            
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
                dz(this.JFAOFCGEALJMJPIBPEGMPBPKHHEGKAMHIFMC, dy(av(), GetResourceString(984)));
            }
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/MovieJack;component/ucvideolist.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\ucVideoList.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.UserControl = ((MovieSaver4.ucVideoList)(target));
            
            #line 439 "..\..\ucVideoList.xaml"
            this.SizeChanged += new System.Windows.SizeChangedEventHandler(this.UserControl_SizeChanged);
            
            #line default
            #line hidden
            return;
            case 2:
            this.LayoutRoot = ((System.Windows.Controls.Grid)(target));
            return;
            case 3:
            
            #line 562 "..\..\ucVideoList.xaml"
            ((System.Windows.Controls.Image)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.ImageAdd_MouseLeftButtonUp);
            
            #line default
            #line hidden
            
            #line 545 "..\..\ucVideoList.xaml"
            ((System.Windows.Controls.Image)(target)).DragEnter += new System.Windows.DragEventHandler(this.txtVideoUrl_DragEnter);
            
            #line default
            #line hidden
            return;
            case 4:
            
            #line 50 "..\..\ucVideoList.xaml"
            ((System.Windows.Controls.Image)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.imageInvalidPath_MouseLeftButtonUp);
            
            #line default
            #line hidden
            return;
            case 5:
            this.txtVideoUrlHint = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 6:
            this.txtVideoUrl = ((System.Windows.Controls.TextBox)(target));
            
            this.txtVideoUrl.PreviewDragEnter += new System.Windows.DragEventHandler(this.txtVideoUrl_DragEnter);
            
            #line 529 "..\..\ucVideoList.xaml"
            this.txtVideoUrl.DragEnter += new System.Windows.DragEventHandler(this.txtVideoUrl_DragEnter);
            
            #line default
            #line hidden
            
            #line 529 "..\..\ucVideoList.xaml"
            this.txtVideoUrl.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.LDKBMCHDJCAMJDFFHBEAICLPGMNBKKCALINC);
            
            #line default
            #line hidden
            
            #line 529 "..\..\ucVideoList.xaml"
            this.txtVideoUrl.KeyDown += new System.Windows.Input.KeyEventHandler(this.txtVideoUrl_KeyDown);
            
            #line default
            #line hidden
            return;
            case 7:
            this.btnAddUrl = ((System.Windows.Controls.Button)(target));
            
            #line 890 "..\..\ucVideoList.xaml"
            this.btnAddUrl.Click += new System.Windows.RoutedEventHandler(this.OOJFGINOGIEGGINEIAJNLJAIGAGBJGHGPHHP);
            
            #line default
            #line hidden
            return;
            case 8:
            this.txtOutputPath = ((System.Windows.Controls.TextBox)(target));
            return;
            case 9:
            this.gridInvalidPath = ((System.Windows.Controls.Grid)(target));
            return;
            case 10:
            this.btnChangeOutputPath = ((System.Windows.Controls.Button)(target));
            
            #line 679 "..\..\ucVideoList.xaml"
            this.btnChangeOutputPath.Click += new System.Windows.RoutedEventHandler(this.EKFCJNNMHMPDIMMBAMGNKMAJLGCLNFAGIGFD);
            
            #line default
            #line hidden
            return;
            case 11:
            this.listViewDownload = ((System.Windows.Controls.ListView)(target));
            
            #line 986 "..\..\ucVideoList.xaml"
            this.listViewDownload.Loaded += new System.Windows.RoutedEventHandler(this.listViewDownload_Loaded);
            
            #line default
            #line hidden
            
            #line 986 "..\..\ucVideoList.xaml"
            this.listViewDownload.KeyDown += new System.Windows.Input.KeyEventHandler(this.LNCDLEDFJHOCIJIFKGLONOFJHFNPFLABADOC);
            
            #line default
            #line hidden
            
            #line 986 "..\..\ucVideoList.xaml"
            this.listViewDownload.ContextMenuOpening += new System.Windows.Controls.ContextMenuEventHandler(this.JMOIMGFEOKLHBGDDHEBKOJAKFFBMFBINJAAB);
            
            #line default
            #line hidden
            return;
            case 12:
            this.CMGJAHLPOOLIDICKLFKGJBKLMOPFFLNMMLHD = ((System.Windows.Controls.GridViewColumn)(target));
            return;
            case 13:
            this.KPINAONMOCONDHKLAILDNALDIBNCKKIJEDAJ = ((System.Windows.Controls.GridViewColumn)(target));
            return;
            case 14:
            this.BPAKAAFJFFNAGLOGPHKOPDNKHAMOLDBAJMCO = ((System.Windows.Controls.GridViewColumn)(target));
            return;
            case 15:
            this.JICDIFHHAMMHFNLJGCGBHBOIJMDJOJJOHHJK = ((System.Windows.Controls.GridViewColumn)(target));
            return;
            case 16:
            this.listViewDownload_ContextMenu = ((System.Windows.Controls.ContextMenu)(target));
            return;
            case 17:
            this.menuOpenBrowser = ((System.Windows.Controls.MenuItem)(target));
            
            #line 1098 "..\..\ucVideoList.xaml"
            this.menuOpenBrowser.Click += new System.Windows.RoutedEventHandler(this.FJMODELMKDBPKLPMEJHOKIBKLLCCKECOEAHE);
            
            #line default
            #line hidden
            return;
            case 18:
            this.menuCleanup = ((System.Windows.Controls.MenuItem)(target));
            
            #line 1100 "..\..\ucVideoList.xaml"
            this.menuCleanup.Click += new System.Windows.RoutedEventHandler(this.ODBHODGKKPJLOEDNJBGNDJNOGBPBGDBOMDHH);
            
            #line default
            #line hidden
            return;
            case 19:
            this.menuRetry = ((System.Windows.Controls.MenuItem)(target));
            
            #line 1099 "..\..\ucVideoList.xaml"
            this.menuRetry.Click += new System.Windows.RoutedEventHandler(this.GILBPFNCNFFEAGGGLENELBDKPKCNLHCIEJIC);
            
            #line default
            #line hidden
            return;
            case 20:
            this.menuDelete = ((System.Windows.Controls.MenuItem)(target));
            
            #line 1098 "..\..\ucVideoList.xaml"
            this.menuDelete.Click += new System.Windows.RoutedEventHandler(this.KAAEFKIGFNDHIPKMDLODENJCDKPNFOLAFDCP);
            
            #line default
            #line hidden
            return;
            case 21:
            this.menuDeleteAll = ((System.Windows.Controls.MenuItem)(target));
            
            #line 1106 "..\..\ucVideoList.xaml"
            this.menuDeleteAll.Click += new System.Windows.RoutedEventHandler(this.MJDLIEKBJKAIPECIKKJPHMEMFGFICFKCGOJJ);
            
            #line default
            #line hidden
            return;
            case 22:
            this.menuImport = ((System.Windows.Controls.MenuItem)(target));
            
            #line 1104 "..\..\ucVideoList.xaml"
            this.menuImport.Click += new System.Windows.RoutedEventHandler(this.AKPNKOKIFEAKNBMOCMELCALCBOAKCKGOOBEO);
            
            #line default
            #line hidden
            return;
            case 23:
            this.menuExport = ((System.Windows.Controls.MenuItem)(target));
            
            #line 1105 "..\..\ucVideoList.xaml"
            this.menuExport.Click += new System.Windows.RoutedEventHandler(this.HGPGGBAAHMJHELGOCAGJKDLCNBAAHGJEALEN);
            
            #line default
            #line hidden
            return;
            case 24:
            this.checkBoxConvertMP3 = ((System.Windows.Controls.CheckBox)(target));
            
            #line 682 "..\..\ucVideoList.xaml"
            this.checkBoxConvertMP3.Click += new System.Windows.RoutedEventHandler(this.GMEEEHPKGJBIGNMDDACMBDAHLKAHCOOPNPIC);
            
            #line default
            #line hidden
            return;
            case 25:
            this.btnStartDownload = ((System.Windows.Controls.Button)(target));
            
            #line 569 "..\..\ucVideoList.xaml"
            this.btnStartDownload.Click += new System.Windows.RoutedEventHandler(this.HDLNOCCDAAJPNLDFPCJGKAAKIFCAPGFHDNBJ);
            
            #line default
            #line hidden
            return;
            case 26:
            this.btnCancelDownload = ((System.Windows.Controls.Button)(target));
            
            #line 627 "..\..\ucVideoList.xaml"
            this.btnCancelDownload.Click += new System.Windows.RoutedEventHandler(this.btnCancelDownload_Click);
            
            #line default
            #line hidden
            return;
            default:
            this._contentLoaded = true;
            break;
            }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UserControl_Loaded(object e, System.Windows.RoutedEventArgs o) {
            ((MJMainWindow)this.DataContext).Closing += new System.ComponentModel.CancelEventHandler( this.MainWindow_Closing);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MainWindow_Closing(object e, System.ComponentModel.CancelEventArgs o) {
            #line 1103 "..\..\ucVideoList.xaml"
            this.LHKGHBLIAMNOJIGDGECLPLBDONMKMAHGJNJD();
            
            #line default
            #line hidden
        }
    }
}
