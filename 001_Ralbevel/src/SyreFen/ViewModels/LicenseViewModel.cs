/*
 * Holds one license entry for display: id, translated name, price, bought and visibility flags,
 * and position flags used for list styling. Every setter raises a change notification. InfoLink
 * and Position also notify their derived properties, InfoExists and IsEven. Two lazily created
 * commands open the buy link and the info link, and each is enabled only when its link contains
 * "http".
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Input;
using Ralbevel.Localization;
using Ralbevel.Mvvm;

namespace SyreFen.ViewModels
{
  public class LicenseViewModel : ViewModelBase
  {

    #region Properties

    private string _id;
    private string _price;
    private string _name;
    private bool _bought;
    private string _buyLink;
    private string _infoLink;
    private bool _visibility;
    private int _position;
    private bool _firstItem;
    private bool _lastItem;

    public string Id
    {
      get
      {
        return _id;
      }

      set
      {
        _id = value;
        OnPropertyChanged("Id");
      }
    }
    public string Price
    {
      get
      {
        return _price;
      }

      set
      {
        _price = value;
        OnPropertyChanged("Price");
      }
    }
    public string Name
    {
      get
      {
        return _name;
      }

      set
      {
        // The field holds the translation of the given key, not the key. Reading Name and
        // assigning it back therefore translates already translated text.
        _name = TranslationManager.Instance.GetString(value);
        OnPropertyChanged("Name");
      }
    }
    public bool Bought
    {
      get
      {
        return _bought;
      }

      set
      {
        _bought = value;
        OnPropertyChanged("Bought");
      }
    }
    public string BuyLink
    {
      get
      {
        return _buyLink;
      }

      set
      {
        _buyLink = value;
        OnPropertyChanged("BuyLink");
      }
    }
    public string InfoLink
    {
      get
      {
        return _infoLink;
      }

      set
      {
        _infoLink = value;
        OnPropertyChanged("InfoLink");
        OnPropertyChanged("InfoExists");
      }
    }
    public bool InfoExists
    {
      get
      {
        if (InfoLink != null && InfoLink.Length > 0)
        {
          if (InfoLink.Contains("http") || InfoLink.Contains("https"))
          {
            return true;
          }
        }

        return false;
      }
      // The assigned value is ignored; the setter only re-raises the notification.
      set
      {
        OnPropertyChanged("InfoExists");
      }
    }
    public bool Visibility
    {
      get
      {
        return _visibility;
      }

      set
      {
        _visibility = value;
        OnPropertyChanged("Visibility");
      }
    }
    public int Position
    {
      get
      {
        return _position;
      }

      set
      {
        _position = value;
        OnPropertyChanged("Position");
        OnPropertyChanged("IsEven");
      }
    }
    public bool IsEven
    {
      get
      {
        // Position 0 gives true, 1 gives false, and 2 gives true, which allows alternating row
        // styles.
        return Position % 2 == 0;
      }
      set
      {
        OnPropertyChanged("IsEven");
      }
    }
    public bool IsFirstItem
    {
      get
      {
        return _firstItem;
      }

      set
      {
        _firstItem = value;
        OnPropertyChanged("IsFirstItem");
      }
    }
    public bool IsLastItem
    {
      get
      {
        return _lastItem;
      }

      set
      {
        _lastItem = value;
        OnPropertyChanged("IsLastItem");
      }
    }

    #endregion

    public LicenseViewModel()
    {
      Position = 0;
      IsFirstItem = true;
      IsLastItem = false;
    }

    public LicenseViewModel(int position, bool lastItem = false)
    {
      Position = position;
      // Only position 0 is marked as the first item. The last flag must come from the caller,
      // which knows the count.
      IsFirstItem = position == 0;
      IsLastItem = lastItem;
    }

    #region Commands

    private ICommand _buyCommand;

    public virtual ICommand BuyCommand
    {
      get
      {
        if (_buyCommand == null)
        {
          // The command is created once, on first read, and cached.
          _buyCommand = new RelayCommand(param => this.ExecuteBuyCommand(param), param => this.CanExecuteBuyCommand(param));
        }

        return _buyCommand;
      }
    }

    private void ExecuteBuyCommand(object parameter)
    {
      // The substituted link is written back to BuyLink, so later runs find no placeholders left.
      // The closing brace keeps "{$LANG_STRING}" from matching inside "{$LANG_STRING_UPPER}". For
      // a language whose string form is "de-DE", {$lang_string} becomes "de-de" and
      // {$LANG_STRING_UPPER} becomes "DE-DE".
      BuyLink = BuyLink.Replace("{$LANG_STRING}", TranslationManager.Instance.CurrentLanguage.ToString());
      BuyLink = BuyLink.Replace("{$lang_string}", TranslationManager.Instance.CurrentLanguage.ToString().ToLower());
      BuyLink = BuyLink.Replace("{$LANG_STRING_UPPER}", TranslationManager.Instance.CurrentLanguage.ToString().ToUpper());
      BuyLink = BuyLink.Replace("{$LANG3_STRING}", TranslationManager.Instance.CurrentLanguage.ThreeLetterISOLanguageName);
      BuyLink = BuyLink.Replace("{$lang3_string}", TranslationManager.Instance.CurrentLanguage.ThreeLetterISOLanguageName.ToLower());
      BuyLink = BuyLink.Replace("{$LANG3_STRING_UPPER}", TranslationManager.Instance.CurrentLanguage.ThreeLetterISOLanguageName.ToUpper());
      BuyLink = BuyLink.Replace("{$LANG2_STRING}", TranslationManager.Instance.CurrentLanguage.TwoLetterISOLanguageName);
      BuyLink = BuyLink.Replace("{$lang2_string}", TranslationManager.Instance.CurrentLanguage.TwoLetterISOLanguageName.ToLower());
      BuyLink = BuyLink.Replace("{$LANG2_STRING_UPPER}", TranslationManager.Instance.CurrentLanguage.TwoLetterISOLanguageName.ToUpper());
      BuyLink = BuyLink.Replace("{$LANG_CODE}", TranslationManager.Instance.CurrentLanguage.LCID.ToString());

      Process.Start(BuyLink);
    }

    private bool CanExecuteBuyCommand(object parameter)
    {
      // This keeps ExecuteBuyCommand from running while BuyLink is null or empty.
      if (BuyLink != null && BuyLink.Length > 0)
      {
        if (BuyLink.Contains("http") || BuyLink.Contains("https"))
        {
          return true;
        }
      }

      return false;
    }

    private ICommand _infoCommand;

    public virtual ICommand InfoCommand
    {
      get
      {
        if (_infoCommand == null)
        {
          _infoCommand = new RelayCommand(param => this.ExecuteInfoCommand(param), param => this.CanExecuteInfoCommand(param));
        }

        return _infoCommand;
      }
    }

    private void ExecuteInfoCommand(object parameter)
    {
      // Runs only when CanExecuteInfoCommand has found "http" in InfoLink.
      Process.Start(InfoLink);
    }

    private bool CanExecuteInfoCommand(object parameter)
    {
      if (InfoLink != null && InfoLink.Length > 0)
      {
        if (InfoLink.Contains("http") || InfoLink.Contains("https"))
        {
          return true;
        }
      }

      return false;
    }

    #endregion


  }
}
