using System.Linq;
using System.Windows;

namespace Ralbevel.ThemeUtils
{
    /// <summary>
    /// A merged dictionary that holds a theme; ThemeSelector swaps these.
    /// </summary>
    public class ThemeResourceDictionary : ResourceDictionary
    {
    }

    public static class ThemeExtensions
    {
        /// <summary>
        /// Merges the theme dictionaries of the running application into these resources, so a
        /// window of this library shows the application's theme.
        /// </summary>
        public static void MergeThemeFromApplication(this ResourceDictionary resources)
        {
            if (Application.Current == null)
                return;
            foreach (var theme in Application.Current.Resources.MergedDictionaries.OfType<ThemeResourceDictionary>().ToList())
                resources.MergedDictionaries.Add(theme);
        }
    }
}
