/*
 * Code-behind for an add-ons view that merges the application theme resources and shows or hides
 * an extra header line.
 */
using System.Windows;
using System.Windows.Controls;
using Ralbevel.ThemeUtils;

namespace SyreFen.Dialogs
{
    /// <summary>
    /// AddonsView.xaml
    /// </summary>
    public partial class AddonsView
    {
        public AddonsView()
        {
            InitializeComponent();
            this.Resources.MergeThemeFromApplication();
        }

        /// <summary>
        /// Delegiert die SetAdditionalHeader-Methode an den View
        /// </summary>
        public void SetAdditionalHeader(string sHeaderText)
        {
            // Null or empty text collapses the header but leaves its previous text in place.
            if (!string.IsNullOrEmpty(sHeaderText))
            {
                txtAdditionalHeader.Visibility = Visibility.Visible;
                txtAdditionalHeader.Text = sHeaderText;
            }
            else
            {
                txtAdditionalHeader.Visibility = Visibility.Collapsed;
            }
        }
    }
}
