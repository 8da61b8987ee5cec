/*
 * Shows a modal dialog that collects first name, last name, email address and a newsletter choice.
 * It sends them as query parameters to an order URL read from the registry and acts on the
 * server's plain-text reply. The constructors set the owner, either a WPF window or a native
 * handle through WindowInteropHelper, and choose header and body text from the registry language
 * value. Window_Loaded refills the fields from values saved after an earlier accepted submit.
 * btnApply_Click checks name resolution and the address format, builds and sends the request, and
 * only a reply longer than five characters (other than "0" or "1") sets SERIAL and returns
 * DialogResult true.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Windows.Input;
using System.Net;
using System.Net.Cache;
using System.IO;
using Ralbevel.ApplicationUtils;
using Ralbevel.ThemeUtils;
using Microsoft.Win32;
using Ralbevel.Localization;
using static Ralbevel.ApplicationAssembly.EMApplicationAssembly;

namespace Ralbevel.ApplicationAssembly
{
	public partial class EMRegistrationEmailDialog : Window
	{
		/// <summary>
		/// Set only by the IntPtr constructor, so null means the window was given a WPF owner;
		/// every message box checks it to pick its parent.
		/// </summary>
		private System.Windows.Interop.WindowInteropHelper helper;
		private Ralbevel.ApplicationUtils.EMREGSYSMODEL emRegSysModel;
		/// <summary>
		/// Filled with the server reply when that reply is accepted as a serial; the caller should
		/// read it after ShowDialog returns true.
		/// </summary>
		public string SERIAL;
		/// <summary>
		/// Base order URL from the registry value cmsOrderUrl; may be null, which btnApply_Click
		/// treats as an empty string.
		/// </summary>
		private string orderPage;

		/// <summary>
		/// Chains to the Window constructor with a null owner, then attaches the native handle as
		/// the owner once the window is built.
		/// </summary>
		public EMRegistrationEmailDialog(IntPtr owner, Ralbevel.ApplicationUtils.EMREGSYSMODEL emRegSysModel, string message, bool bForceMessage = false) : this((Window)null, emRegSysModel, message, bForceMessage)
		{
			this.helper = new WindowInteropHelper(this);
			this.helper.Owner = owner;
		}

		public EMRegistrationEmailDialog(Window owner, Ralbevel.ApplicationUtils.EMREGSYSMODEL emRegSysModel, string message, bool bForceMessage = false)
		{
			this.InitializeComponent();
			ThemeExtensions.MergeThemeFromApplication(this.Resources);
			this.Owner = owner;
			this.emRegSysModel = emRegSysModel;
			this.MessageBoxImage.Visibility = Visibility.Visible;
			this.MessageBoxImage.Source = new BitmapImage(new Uri("pack://application:,,,/Ralbevel.ApplicationAssembly;component/Images/Keyboard-Typing-icon.png"));
			this.orderPage = this.orderPage = AppHelper.Instance.GetRegistryString("", "cmsOrderUrl", (string)null, new RegistryKey[2]
			{
				Registry.LocalMachine,
				Registry.CurrentUser
			});
			var language = AppHelper.Instance.GetRegistryString("", "language", (string)null, new RegistryKey[2]
			{
				Registry.LocalMachine,
				Registry.CurrentUser
			});
			this.ucHeader.txtHeaderInformation.Text = TranslationManager.Instance.GetString("_aimarcCheckout");
			// With an order URL configured, "de" and "en" each pick a translated body text and
			// message is not used; only "en" also replaces the header. Any other language keeps
			// the body text from the markup.
			if (this.orderPage != null && this.orderPage.Length > 0)
			{
				if (language != null && language == "de")
				{
					this.txtContent.Text = TranslationManager.Instance.GetString("_cmsOrderFormDe");
				}
				else if (language != null && language == "en")
				{
					this.ucHeader.txtHeaderInformation.Text = TranslationManager.Instance.GetString("_aimarcCheckoutEn");
					this.txtContent.Text = TranslationManager.Instance.GetString("_cmsOrderFormEn");
				}
			}
			else
			{
				this.txtContent.Text = message;
			}
			if (bForceMessage && message.Length > 10 && !message.StartsWith("http"))
			{
				this.txtContent.Text = message;
			}
		}

		private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			this.DragMove();
		}

		/// <summary>
		/// Minimizing also minimizes the owner, so the two windows stay together.
		/// </summary>
		private void ButtonMinimize_Click(object sender, RoutedEventArgs e)
		{
			this.WindowState = System.Windows.WindowState.Minimized;
			if (this.Owner != null)
			{
				this.Owner.WindowState = System.Windows.WindowState.Minimized;
			}
		}

		private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}

		/// <summary>
		/// Returns true when the fixed host name resolves; any exception from the lookup counts as
		/// no connection.
		/// </summary>
		private bool IsInternetAvailable()
		{
			try
			{
				Dns.GetHostEntry("www.google.com");
				return true;
			}
			catch
			{
				return false;
			}
		}

		private void txtFirstname_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key != Key.Return)
			{
				return;
			}
			this.txtLastname.Focus();
			this.txtLastname.Select(0, 0);
		}

		private void txtLastname_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key != Key.Return)
			{
				return;
			}
			this.txtEmail.Focus();
			this.txtEmail.Select(0, 0);
		}

		private void txtEmail_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter submits from the email box only when the newsletter box is visible and
			// checked; otherwise the key is ignored.
			if (e.Key != Key.Return || !this.chkNewsletter.IsVisible)
			{
				return;
			}
			bool? isChecked = this.chkNewsletter.IsChecked;
			if (!((isChecked.GetValueOrDefault() == true) & isChecked.HasValue))
			{
				return;
			}
			this.btnApply_Click(sender, null);
		}

		private void btnApply_Click(object c, RoutedEventArgs e)
		{
			// Wait cursor for the whole submit; each exit path clears it before showing a message
			// box.
			Mouse.OverrideCursor = Cursors.Wait;
			if (!this.IsInternetAvailable())
			{
				Mouse.OverrideCursor = null;
				if (this.helper == null)
				{
					new EMMessageDialog(this.Owner, TranslationManager.Instance.Translate("_noConnectionToInternet").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Error).ShowDialog();
					return;
				}
				new EMMessageDialog(this.helper.Handle, TranslationManager.Instance.Translate("_noConnectionToInternet").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Error).ShowDialog();
			}
			else
			{
				string orderPage = this.orderPage ?? "";
				// An empty address or one that does not match the pattern shows a prompt and
				// leaves the dialog open for another try.
				if (this.txtEmail.Text == null || this.txtEmail.Text.Length == 0 || !Regex.IsMatch(this.txtEmail.Text, "[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?", RegexOptions.IgnoreCase))
				{
					Mouse.OverrideCursor = null;
					if (this.helper == null)
					{
						new EMMessageDialog(this.Owner, TranslationManager.Instance.Translate("_pleaseEnterYourEmail").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Error).ShowDialog();
						return;
					}
					new EMMessageDialog(this.helper.Handle, TranslationManager.Instance.Translate("_pleaseEnterYourEmail").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Error).ShowDialog();
				}
				else
				{
					string text = this.txtLastname.Text;
					string text1 = this.txtFirstname.Text;
					string text2 = this.txtEmail.Text;
					bool? isChecked = this.chkNewsletter.IsChecked;
					string str = "";
					if (!StringExtensionsClass.IsNullOrWhiteSpace(text1))
					{
						str = string.Concat(str, "&firstname=", Uri.EscapeDataString(text1));
					}
					if (!StringExtensionsClass.IsNullOrWhiteSpace(text))
					{
						str = string.Concat(str, "&lastname=", Uri.EscapeDataString(text));
					}
					str = string.Concat(str, "&email=", Uri.EscapeDataString(text2));
					if (TranslationManager.Instance.CurrentLanguage != null)
					{
						string name = TranslationManager.Instance.CurrentLanguage.Name;
						name = name.Replace("en-US", "en");
						str = string.Concat(str, "&language=", name);
					}
					// An existing newsletter value in the URL is rewritten to match the checkbox:
					// a URL with newsletter=1 and the box unchecked becomes newsletter=0. Without
					// either value, a newsletter parameter is appended instead.
					if (orderPage.Contains("newsletter=1"))
					{
						bool? nullable = isChecked;
						if (!((nullable.GetValueOrDefault() == true) & nullable.HasValue))
						{
							orderPage = orderPage.Replace("newsletter=1", "newsletter=0");
						}
					}
					else if (orderPage.Contains("newsletter=0"))
					{
						bool? nullable1 = isChecked;
						if (((nullable1.GetValueOrDefault() == true) & nullable1.HasValue))
						{
							orderPage = orderPage.Replace("newsletter=0", "newsletter=1");
						}
					}
					else
					{
						string[] strArrays = new string[] { str, "&newsletter=", null };
						bool? nullable2 = isChecked;
						strArrays[2] = (nullable2.GetValueOrDefault() == true) & nullable2.HasValue ? "1" : "0";
						str = string.Concat(strArrays);
					}
					orderPage = string.Concat(orderPage, str);
					string str1 = "";
					try
					{
						// The request bypasses caching and carries fixed user-agent and
						// X-Auth-Token headers; the whole response body becomes the reply string.
						WebClient webClient = new WebClient();
						RequestCachePolicy requestCachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
						WebClient webClient1 = webClient;
						webClient1.CachePolicy = requestCachePolicy;
						webClient1.Headers.Add("user-agent", "aFToolUserDialog");
						webClient1.Headers.Add("X-Auth-Token", "YOUR_AUTH_TOKEN");
						StreamReader streamReader = new StreamReader(webClient1.OpenRead(orderPage));
						str1 = streamReader.ReadToEnd();
						streamReader.Close();
						streamReader.Dispose();
					}
					catch (Exception exception)
					{
						AppHelper.Instance.Tracer.TraceEvent(TraceEventType.Critical, 0, exception.Message);
						str1 = "0";
					}
					Mouse.OverrideCursor = null;
					// "0" means the server refused the entry: an error is shown and the dialog
					// closes with false.
					if (str1 == "0")
					{
						if (this.helper == null)
						{
							new EMMessageDialog(this.Owner, TranslationManager.Instance.Translate("_unableToAddUserMessage").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Error).ShowDialog();
						}
						else
						{
							new EMMessageDialog(this.helper.Handle, TranslationManager.Instance.Translate("_unableToAddUserMessage").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Error).ShowDialog();
						}
						this.DialogResult = false;
						return;
					}
					// "1" confirms the address without a serial: the fields are saved for the next
					// prefill, but DialogResult is still false.
					if (str1 == "1")
					{
						AppHelper.Instance.SetRegistryString(  "", "lastEmailAddress", text2);
						AppHelper.Instance.SetRegistryString(  "", "lastLastname", text);
						AppHelper.Instance.SetRegistryString(  "", "lastFirstname", text1);
						if (this.helper == null)
						{
							new EMMessageDialog(this.Owner, TranslationManager.Instance.Translate("_emailAddressSuccessfullyConfirmed").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Information).ShowDialog();
						}
						else
						{
							new EMMessageDialog(this.helper.Handle, TranslationManager.Instance.Translate("_emailAddressSuccessfullyConfirmed").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Information).ShowDialog();
						}
						this.DialogResult = false;
						return;
					}
					// Any other reply of five characters or fewer closes the dialog silently with
					// false.
					if (str1.Length <= 5)
					{
						this.DialogResult = false;
						return;
					}
					// A longer reply is taken as the serial; the fields are saved and the dialog
					// closes with true.
					AppHelper.Instance.SetRegistryString(  "", "lastEmailAddress", text2);
					AppHelper.Instance.SetRegistryString(  "", "lastLastname", text);
					AppHelper.Instance.SetRegistryString(  "", "lastFirstname", text1);
					this.SERIAL = str1;
					this.DialogResult = true;
					return;
				}
			}
		}

		/// <summary>
		/// Prefill happens only when a saved email exists; each name field keeps its markup text
		/// unless a non-empty saved value is found.
		/// </summary>
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			string lastEmailAddress = AppHelper.Instance.GetRegistryString("", "lastEmailAddress", null, (RegistryKey[])null);
			if (lastEmailAddress != null && lastEmailAddress.Length > 0)
			{
				this.txtEmail.Text = lastEmailAddress;
				string lastLastname = AppHelper.Instance.GetRegistryString("", "lastLastname", null, (RegistryKey[])null);
				this.txtLastname.Text = (lastLastname != null && lastLastname.Length > 0 ? lastLastname : this.txtLastname.Text);
				string lastFirstname = AppHelper.Instance.GetRegistryString("", "lastFirstname", null, (RegistryKey[])null);
				this.txtFirstname.Text = (lastFirstname != null && lastFirstname.Length > 0 ? lastFirstname : this.txtFirstname.Text);
			}
		}
	}
}
