/*
 * Holds the state of one video download as a bindable item: file name, input URL, logo, target
 * path, search result, status and progress. Each setter stores its value and raises
 * PropertyChanged with a name fetched from GetText by numeric id. Status is derived from the
 * stored ResultStatus and translated through TranslationManager on every read. A language change
 * therefore re-raises the notification that StatusEnum's setter uses, so bound views fetch the
 * text again.
 */
using Ralbevel.Localization;
using SolteVan;
using System;
using System.ComponentModel;

namespace DownloadData
{
    /// <summary>
    /// Container für FLV Daten
    /// </summary>
    public class FlashVideo : INotifyPropertyChanged
    {
        private IVideositesSearchResult _result;
        private string _fileName;
        private string _inputUrl;
        private string _portalLogo;
        private string _filePathAndName;
        /// <summary>
        /// Backing value for both StatusEnum, which sets it, and Status, which maps it to
        /// translated text.
        /// </summary>
        private ResultStatus _status;
        private double _progressValue;

        public event PropertyChangedEventHandler PropertyChanged;

        public FlashVideo()
        {
            // Every instance subscribes to the shared TranslationManager so its translated status
            // text can be refreshed. The two-argument constructor chains to this one, so both
            // constructors get the subscription.
            TranslationManager.Instance.LanguageChanged += this.OnLanguageChanged;
        }

        public FlashVideo(string name, string url) : this()
        {
            // Fields are set directly, so no PropertyChanged is raised during construction.
            this._fileName = name;
            this._inputUrl = url;
        }

        private void OnLanguageChanged(object sender, EventArgs e)
        {
            // Raises id 136, the same one as the StatusEnum setter, so listeners read the
            // translated Status again.
            this.OnPropertyChanged(GetText(136));
        }

        public IVideositesSearchResult Result
        {
            get
            {
                return this._result;
            }
            set
            {
                this._result = value;
                // Raised on every assignment, even when the value is unchanged; the other setters
                // behave the same way.
                this.OnPropertyChanged(GetText(152));
            }
        }

        public string FileName
        {
            get
            {
                return this._fileName;
            }
            set
            {
                this._fileName = value;
                this.OnPropertyChanged(GetText(168));
            }
        }

        public string InputUrl
        {
            get
            {
                return this._inputUrl;
            }
            set
            {
                this._inputUrl = value;
                this.OnPropertyChanged(GetText(188));
            }
        }

        public string PortalLogo
        {
            get
            {
                return this._portalLogo;
            }
            set
            {
                this._portalLogo = value;
                this.OnPropertyChanged(GetText(208));
            }
        }

        public string FilePathAndName
        {
            get
            {
                return this._filePathAndName;
            }
            set
            {
                this._filePathAndName = value;
                this.OnPropertyChanged(GetText(232));
            }
        }

        public string Status
        {
            get
            {
                // Text is looked up at read time, so it follows the current language; both error
                // states share one key.
                switch (this._status)
                {
                    case ResultStatus.DOWNLOADING:
                        return TranslationManager.Instance.GetString(GetText(266));
                    case ResultStatus.DOWNLOADERROR:
                    case ResultStatus.CONVERSIONERROR:
                        return TranslationManager.Instance.GetString(GetText(436));
                    case ResultStatus.CONVERTING:
                        return TranslationManager.Instance.GetString(GetText(328));
                    case ResultStatus.FINISHED:
                        return TranslationManager.Instance.GetString(GetText(388));
                    case ResultStatus.DOWNLOADED:
                    case ResultStatus.DOWNLOADCANCELED:
                    case ResultStatus.CONVERSIONCANCELED:
                    // DOWNLOADED, both cancel states and any unlisted value fall through to here
                    // and share one text.
                    default:
                        return TranslationManager.Instance.GetString(GetText(486));
                }
            }
        }

        public ResultStatus StatusEnum
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
                this.OnPropertyChanged(GetText(136));
            }
        }

        public double ProgressValue
        {
            get
            {
                return this._progressValue;
            }
            set
            {
                this._progressValue = value;
                this.OnPropertyChanged(GetText(540));
            }
        }

        protected void OnPropertyChanged(string info)
        {
            // The handler is copied to a local first, so a listener removed between the null check
            // and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }

        public override string ToString()
        {
            // Returns an empty string rather than null when no file name has been set.
            return this._fileName ?? string.Empty;
        }

        private static string GetText(int id)
        {
            // Resolves a numeric id to a string through an external lookup; every property name
            // and translation key in this class comes from it.
            return (string)MDKNOLMJIHAOOGKIBPAGIKFJHEMIPPOMFLDL.OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(id);
        }
    }
}
