/*
 * Builds a message dialog from a text, a set of button flags and an image kind: only the flagged
 * buttons are shown, and the image kind picks the icon and localized title. The owner is either a
 * WPF window or a native window handle. Every button handler only sets DialogResult, so ShowDialog
 * returns true for Yes, Ok and Apply and false for No, Cancel and the close button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using Ralbevel.ThemeUtils;

namespace Ralbevel.ApplicationAssembly
{
	/// <summary>
	/// Interaction logic for EMMessageDialog.xaml
	/// </summary>
	public partial class EMMessageDialog : Window
	{
		/// <summary>
		/// Set only by the IntPtr constructor, which uses it to give this dialog a native owner
		/// window.
		/// </summary>
		private WindowInteropHelper _ownerHelper;

		/// <summary>
		/// Runs the Window constructor with a null owner first, so all content setup is done before
		/// the native handle is assigned as owner.
		/// </summary>
		public EMMessageDialog(IntPtr owner, string message, EMApplicationAssembly.EMMessageDialogButtons buttonflags, EMApplicationAssembly.EMMessageBoxImage messageBoxImage) : this((Window)null, message, buttonflags, messageBoxImage)
		{
			_ownerHelper = new WindowInteropHelper(this);
			_ownerHelper.Owner = owner;
		}

		public EMMessageDialog(Window owner, string message, EMApplicationAssembly.EMMessageDialogButtons buttonflags, EMApplicationAssembly.EMMessageBoxImage messageBoxImage)
		{
			InitializeComponent();
			// Merges the application's theme into this window's resources once the XAML content
			// has been loaded.
			ThemeExtensions.MergeThemeFromApplication(Resources);
			Owner                           = owner;
			// Generic title, kept only for None, where the header text is then hidden; every other
			// image kind replaces it.
			this.ucHeader.txtHeaderInformation.Text = Localization.TranslationManager.Instance.GetString("DIALOG_MESSAGE_TITLE");
			this.txtMessage.Text            = message;
			// Each flag is tested on its own, so any combination can be shown; for example
			// Ok|Cancel shows btnOk and btnCancel and collapses the other three, which then take
			// no layout space.
			if (buttonflags.HasFlag(EMApplicationAssembly.EMMessageDialogButtons.ButtonYes))
			{
				this.btnYes.Visibility = Visibility.Visible;
			}
            else
            {
				this.btnYes.Visibility = Visibility.Collapsed;
			}

			if (buttonflags.HasFlag(EMApplicationAssembly.EMMessageDialogButtons.ButtonNo))
			{
				this.btnNo.Visibility = Visibility.Visible;
			}
            else
            {
				this.btnNo.Visibility = Visibility.Collapsed;
			}

			if (buttonflags.HasFlag(EMApplicationAssembly.EMMessageDialogButtons.ButtonOk))
			{
				this.btnOk.Visibility = Visibility.Visible;
			}
            else
            {
				this.btnOk.Visibility = Visibility.Collapsed;
			}

			if (buttonflags.HasFlag(EMApplicationAssembly.EMMessageDialogButtons.ButtonCancel))
			{
				this.btnCancel.Visibility = Visibility.Visible;
			}
            else
            {
				this.btnCancel.Visibility = Visibility.Collapsed;
			}

			if (buttonflags.HasFlag(EMApplicationAssembly.EMMessageDialogButtons.ButtonApply))
			{
				this.btnApply.Visibility = Visibility.Visible;
			}
            else
            {
				this.btnApply.Visibility = Visibility.Collapsed;
			}

			// None hides both the icon and the header text but keeps their layout space; an
			// unlisted value leaves the icon's visibility and source as loaded from XAML and uses
			// the warning title.
			switch (messageBoxImage)
			{
				case EMApplicationAssembly.EMMessageBoxImage.None:
					this.MessageBoxImage.Visibility = Visibility.Hidden;
					this.ucHeader.txtHeaderInformation.Visibility = Visibility.Hidden;
					break;
				case EMApplicationAssembly.EMMessageBoxImage.Error:
					this.MessageBoxImage.Visibility = Visibility.Visible;
					// Relative pack URI naming an image resource compiled into the
					// Ralbevel.ApplicationAssembly assembly.
					this.MessageBoxImage.Source = new BitmapImage(new Uri("/Ralbevel.ApplicationAssembly;component/Resources/Error.png", UriKind.Relative));
					this.ucHeader.txtHeaderInformation.Text = Localization.TranslationManager.Instance.GetString("DIALOG_ERROR_TITLE");
					break;
				case EMApplicationAssembly.EMMessageBoxImage.Question:
					this.MessageBoxImage.Visibility = Visibility.Visible;
					this.MessageBoxImage.Source = new BitmapImage(new Uri("/Ralbevel.ApplicationAssembly;component/Resources/Question.png", UriKind.Relative));
					this.ucHeader.txtHeaderInformation.Text = Localization.TranslationManager.Instance.GetString("DIALOG_QUESTION_TITLE");
					break;
				case EMApplicationAssembly.EMMessageBoxImage.Exclamation:
					this.MessageBoxImage.Visibility = Visibility.Visible;
					this.MessageBoxImage.Source = new BitmapImage(new Uri("/Ralbevel.ApplicationAssembly;component/Resources/Warning.png", UriKind.Relative));
					this.ucHeader.txtHeaderInformation.Text = Localization.TranslationManager.Instance.GetString("DIALOG_WARNING_TITLE");
					break;
				case EMApplicationAssembly.EMMessageBoxImage.Information:
					this.MessageBoxImage.Visibility = Visibility.Visible;
					this.MessageBoxImage.Source = new BitmapImage(new Uri("/Ralbevel.ApplicationAssembly;component/Resources/Info.png", UriKind.Relative));
					this.ucHeader.txtHeaderInformation.Text = Localization.TranslationManager.Instance.GetString("DIALOG_INFORMATION_TITLE");
					break;
				default:
					this.ucHeader.txtHeaderInformation.Text = Localization.TranslationManager.Instance.GetString("DIALOG_WARNING_TITLE");
					break;
			}
		}

		private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Lets the user drag the window by pressing the left button on the hooked element; WPF
			// requires the left button to be down when DragMove is called.
			DragMove();
		}

		private void OnMinimizeButtonClick(object sender, RoutedEventArgs e)
		{
			this.WindowState = WindowState.Minimized;
			// Owner is null when the IntPtr constructor was used, so only a WPF owner is minimized
			// together with the dialog.
			if (Owner != null)
			{
				Owner.WindowState = WindowState.Minimized;
			}
		}

		private void OnCloseButtonClick(object sender, RoutedEventArgs e)
		{
			// Setting DialogResult closes a window opened with ShowDialog; on a window opened with
			// Show it throws InvalidOperationException.
			this.DialogResult = false;
		}

		private void OnYesButtonClick(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
		}

		private void OnOkButtonClick(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
		}

		private void OnApplyButtonClick(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
		}

		private void OnNoButtonClick(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}

		private void OnCancelButtonClick(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}
    }
}
