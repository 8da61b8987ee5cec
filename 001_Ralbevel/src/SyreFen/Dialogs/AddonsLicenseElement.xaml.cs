/*
 * Code-behind for a license entry that merges the application theme and forwards mouse clicks to
 * the buy and info commands of its LicenseViewModel data context.
 */
using System.Windows;
using System.Windows.Controls;
using Ralbevel.ThemeUtils;
using SyreFen.Utils;
using SyreFen.ViewModels;

namespace SyreFen.Dialogs
{
    /// <summary>
    /// AddonsLicenseElement.xaml
    /// </summary>
    public partial class AddonsLicenseElement
    {
        public AddonsLicenseElement()
        {
            InitializeComponent();
            this.Resources.MergeThemeFromApplication();
        }

        /// <summary>
        /// Executes without checking CanExecute. A DataContext that is not a LicenseViewModel makes
        /// the cast throw.
        /// </summary>
        private void AddonsLicenseElement_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ((LicenseViewModel)DataContext).BuyCommand.Execute(null);
        }
        private void AddonsLicenseElement_MouseLeftButtonDown_MoreInformation(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ((LicenseViewModel)DataContext).InfoCommand.Execute(null);
        }
    }
}
