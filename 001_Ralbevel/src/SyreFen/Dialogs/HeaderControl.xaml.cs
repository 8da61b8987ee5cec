/*
 * Header bar for a window. It shows the product manufacturer and title, lets the user drag the
 * hosting window by the header, and provides close and minimize buttons. The hosting window is
 * looked up only when the control loads, so the button handlers check it for null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ralbevel.ApplicationUtils;
using SyreFen.Utils;

namespace SyreFen.Dialogs
{
    /// <summary>
    /// Interaction logic for HeaderControl.xaml
    /// </summary>
    public partial class HeaderControl : UserControl
    {
        private Window _parentWindow;

        public HeaderControl()
        {
            InitializeComponent();

            txtHeaderCompany.Text = AppHelper.Instance.ProductManufacturer;
            txtHeaderProduct.Text = AppHelper.Instance.ProductTitle;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            _parentWindow = Window.GetWindow(this);

            // Get custom application resource if defined
            var logoSize = TryFindResource("HeaderLogoSize");
            // Only a resource of type BindableValueHolder is used, and its Value must hold a
            // double or the cast throws.
            if (logoSize != null && logoSize is BindableValueHolder)
            {
                imgHeaderLogo.Height = (double)((BindableValueHolder)logoSize).Value;
            }
        }

        private void gridHeader_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove can throw, for example when the left button is no longer pressed, and a
                // window that is still null also ends here. In either case the click is ignored.
                _parentWindow.DragMove();
            }
            catch (Exception)
            {
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (this._parentWindow != null)
            {
                _parentWindow.Close();
            }
        }

        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            if (this._parentWindow != null)
            {
                this._parentWindow.WindowState = WindowState.Minimized;
            }
        }
    }
}
