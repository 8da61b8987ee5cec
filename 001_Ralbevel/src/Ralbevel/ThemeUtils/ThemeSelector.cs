/*
 * Provides an attached property that swaps the theme dictionary of a FrameworkElement. Setting it
 * to a URI loads a ThemeResourceDictionary from it, inserts that at the start of the element's
 * merged dictionaries and removes every other ThemeResourceDictionary there. Setting it to null
 * removes them all. Only the change callback acts, and the Get/Set pair is the accessor form WPF
 * and XAML expect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Ralbevel.ThemeUtils
{
    public class ThemeSelector : DependencyObject
    {
        public static readonly DependencyProperty CurrentThemeDictionaryProperty =
            DependencyProperty.RegisterAttached("CurrentThemeDictionary", typeof(Uri), typeof(ThemeSelector), new UIPropertyMetadata(null, CurrentThemeDictionaryPropertyChanged));

        public static Uri GetCurrentThemeDictionary(DependencyObject obj)
        {
            return (Uri)obj.GetValue(CurrentThemeDictionaryProperty);
        }

        public static void SetCurrentThemeDictionary(DependencyObject obj, Uri value)
        {
            obj.SetValue(CurrentThemeDictionaryProperty, value);
        }

        /// <summary>
        /// Runs on each value change and ignores targets that are not FrameworkElements. It reads
        /// the value back through the getter rather than using e.NewValue.
        /// </summary>
        private static void CurrentThemeDictionaryPropertyChanged(DependencyObject c, DependencyPropertyChangedEventArgs e)
        {
            if (c is FrameworkElement)
                MergeThemeDictionaries(c as FrameworkElement, ThemeSelector.GetCurrentThemeDictionary(c));
        }

        private static void MergeThemeDictionaries(FrameworkElement frameworkElement, Uri dictionaryUri)
        {
            if (frameworkElement == null) return;

            // Insert the selected dictionary at the front of the element's dictionaries
            ThemeResourceDictionary newThemeDict = null;
            if (dictionaryUri != null)
            {
                newThemeDict = new ThemeResourceDictionary();
                newThemeDict.Source = dictionaryUri;
                // In WPF a later merged dictionary wins lookups, so index 0 gives the theme the
                // lowest priority among the merged dictionaries.
                frameworkElement.Resources.MergedDictionaries.Insert(0, newThemeDict);
            }

            // Remove old theme dictionaries
            // Note: we have to use ToList() here because we are modifying the collection within the loop
            var themeDicts = frameworkElement.Resources.MergedDictionaries.OfType<ThemeResourceDictionary>().ToList();

            foreach (var dict in themeDicts)
            {
                // Reference comparison spares only the instance just inserted. For a null URI,
                // newThemeDict is null and every theme dictionary goes, while merged dictionaries
                // of other types stay.
                if (newThemeDict != dict)
                    frameworkElement.Resources.MergedDictionaries.Remove(dict);
            }
        }
    }
}
