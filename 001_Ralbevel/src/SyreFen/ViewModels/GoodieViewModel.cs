/*
 * Exposes one goodie entry (id, price, translated name, bought flag, links, list position) to WPF
 * bindings, raising a change notification from each setter so bound views refresh. Buy and Info
 * commands are created lazily and enabled only when their link is non-empty and contains one of
 * two looked-up substrings. Executing Buy first substitutes language placeholders in BuyLink with
 * forms of the current UI culture, then passes the result to Process.Start.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;

using Ralbevel.Localization;

using Ralbevel.Mvvm;

namespace SyreFen.ViewModels
{
    internal class GoodieViewModel : BaseViewModel
    {
		public string Id
		{
			get
			{
				return this.id;
			}
			set
			{
				this.id = value;
				this.OnPropertyChanged("Id");
			}
		}

		public string Price
		{
			get
			{
				return this.price;
			}
			set
			{
				this.price = value;
				this.OnPropertyChanged("Price");
			}
		}

		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				// The translation of the incoming value is what gets stored, so the getter returns
				// translated text, not the key that was assigned.
				this.name = TranslationManager.Instance.GetString(value);
				this.OnPropertyChanged("Name");
			}
		}

		public bool Bought
		{
			get
			{
				return this.bought;
			}
			set
			{
				this.bought = value;
				this.OnPropertyChanged("Bought");
			}
		}

		public string BuyLink
		{
			get
			{
				return this.buyLink;
			}
			set
			{
				this.buyLink = value;
				this.OnPropertyChanged("BuyLink");
			}
		}

		public string InfoLink
		{
			get
			{
				return this.infoLink;
			}
			set
			{
				this.infoLink = value;
				this.OnPropertyChanged(GoodieViewModel.LookupString(21806));
				this.OnPropertyChanged("InfoExists");
			}
		}

		public bool InfoExists
		{
			get
			{
				if (this.InfoLink != null && this.InfoLink.Length > 0)
				{
					// Calculated from InfoLink on every read, using the same check as
					// CanExecuteInfo.
					if (this.InfoLink.Contains(GoodieViewModel.LookupString(10038)) || this.InfoLink.Contains(GoodieViewModel.LookupString(21850)))
					{
						return true;
					}
				}
				return false;
			}
			set
			{
				// The assigned value is ignored; assigning only re-raises the notification so
				// bindings re-read the calculated value.
				this.OnPropertyChanged("InfoExists");
			}
		}

		public bool Visibilty
		{
			get
			{
				return this.visibility;
			}
			set
			{
				this.visibility = value;
				this.OnPropertyChanged("Visibilty");
			}
		}

		public int Position
		{
			get
			{
				return this.position;
			}
			set
			{
				this.position = value;
				this.OnPropertyChanged("Position");
				// IsEven depends on Position, so bindings to it are refreshed here as well.
				this.OnPropertyChanged("IsEven");
			}
		}

		public bool IsEven
		{
			get
			{
				// For example, Position 3 gives false and 4 gives true; for negative values C#
				// keeps the sign of the remainder, so -3 % 2 is -1 and gives false.
				return this.Position % 2 == 0;
			}
			set
			{
				this.OnPropertyChanged("IsEven");
			}
		}

		public bool IsFirstItem
		{
			get
			{
				return this.isFirstItem;
			}
			set
			{
				this.isFirstItem = value;
				this.OnPropertyChanged("IsFirstItem");
			}
		}

		public bool IsLastItem
		{
			get
			{
				return this.isLastItem;
			}
			set
			{
				this.isLastItem = value;
				this.OnPropertyChanged("IsLastItem");
			}
		}

		public virtual ICommand BuyCommand
		{
			get
			{
				if (this.buyCommand == null)
				{
					// Created on first read and reused afterwards, so every binding shares one
					// command instance.
					this.buyCommand = new RelayCommand(this.ExecuteBuy, this.CanExecuteBuy);
				}
				return this.buyCommand;
			}
		}

		private void ExecuteBuy(object parameter)
		{
			CultureInfo language = TranslationManager.Instance.CurrentLanguage;
			// For the culture de-DE the replacements give de-DE, de-de, DE-DE, deu, deu, DEU, de,
			// de, DE and the LCID 1031. Each result is written back to BuyLink, so tokens replaced
			// on the first run are no longer present on later runs.
			this.BuyLink = this.BuyLink.Replace(GoodieViewModel.LookupString(21970), language.ToString());
			this.BuyLink = this.BuyLink.Replace(GoodieViewModel.LookupString(22000), language.ToString().ToLower());
			this.BuyLink = this.BuyLink.Replace(GoodieViewModel.LookupString(22032), language.ToString().ToUpper());
			this.BuyLink = this.BuyLink.Replace(GoodieViewModel.LookupString(22064), language.ThreeLetterISOLanguageName);
			this.BuyLink = this.BuyLink.Replace(GoodieViewModel.LookupString(22124), language.ThreeLetterISOLanguageName.ToLower());
			this.BuyLink = this.BuyLink.Replace(GoodieViewModel.LookupString(22186), language.ThreeLetterISOLanguageName.ToUpper());
			this.BuyLink = this.BuyLink.Replace(GoodieViewModel.LookupString(22248), language.TwoLetterISOLanguageName);
			this.BuyLink = this.BuyLink.Replace(GoodieViewModel.LookupString(22304), language.TwoLetterISOLanguageName.ToLower());
			this.BuyLink = this.BuyLink.Replace(GoodieViewModel.LookupString(22362), language.TwoLetterISOLanguageName.ToUpper());
			this.BuyLink = this.BuyLink.Replace(GoodieViewModel.LookupString(22420), language.LCID.ToString());
			Process.Start(this.BuyLink);
		}

		private bool CanExecuteBuy(object parameter)
		{
			// The null and empty check comes before Contains so a missing link disables the
			// command rather than throwing.
			if (this.BuyLink != null && this.BuyLink.Length > 0)
			{
				if (this.BuyLink.Contains(GoodieViewModel.LookupString(10038)) || this.BuyLink.Contains(GoodieViewModel.LookupString(21850)))
				{
					return true;
				}
			}
			return false;
		}

		public virtual ICommand InfoCommand
		{
			get
			{
				if (this.infoCommand == null)
				{
					this.infoCommand = new RelayCommand(this.ExecuteInfo, this.CanExecuteInfo);
				}
				return this.infoCommand;
			}
		}

		private void ExecuteInfo(object parameter)
		{
			Process.Start(this.InfoLink);
		}

		private bool CanExecuteInfo(object parameter)
		{
			if (this.InfoLink != null && this.InfoLink.Length > 0)
			{
				if (this.InfoLink.Contains(GoodieViewModel.LookupString(10038)) || this.InfoLink.Contains(GoodieViewModel.LookupString(21850)))
				{
					return true;
				}
			}
			return false;
		}

		private static string LookupString(int id)
		{
			// Returns the object for the given id cast to string; every string compared or
			// replaced in this class comes from here.
			return (string)MDKNOLMJIHAOOGKIBPAGIKFJHEMIPPOMFLDL.OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(id);
		}

		private string id;

		private string price;

		private string name;

		private bool bought;

		private string buyLink;

		private string infoLink;

		private bool visibility;

		private int position;

		private bool isFirstItem;

		private bool isLastItem;

		private ICommand buyCommand;

		private ICommand infoCommand;
    }
}
