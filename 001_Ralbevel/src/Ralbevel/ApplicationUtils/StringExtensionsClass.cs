/*
 * String extension helpers that keep only digits, count words, end directory paths with a
 * separator, check drive roots and URLs, fill product placeholders and turn enum names into their
 * numbers. Only ResolveParameter reads shared state, through AppHelper.Instance.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Ralbevel.ApplicationUtils
{
    public static class StringExtensionsClass
    {
        /// <summary>
        /// Removes non-numeric characters in a given string.
        /// </summary>
        /// <param name="text">String to filter</param>
        /// <returns>String containing only numeric values</returns>
        public static string RemoveNonNumeric(this string text)
        {
            // Null or empty input comes back unchanged.
            if (!string.IsNullOrEmpty(text))
            {
                // Create temporary character array to store the result
                var chars = new char[text.Length];
                // char.IsNumber also accepts non-ASCII numeric characters, so output isn't limited
                // to 0-9.
                int count = 0;

                // Append all numeric characters to temporary result
                foreach (char c in text)
                    if (char.IsNumber(c))
                        chars[count++] = c;

                // Update text or set it empty if nothing was found
                if (count == 0)
                    text = string.Empty;
                else if (chars.Length != count)
                    text = new string(chars, 0, count);
                // Else: keep original string
            }
            return text;
        }

        /// <summary>
        /// Splits only on space, period and question mark, so "Hi, there!" counts 2, and tabs or
        /// newlines don't separate words.
        /// </summary>
        public static int WordCount(this string text)
        {
            if (string.IsNullOrEmpty(text))
                return 0;
            else
                return text.Split(new char[] { ' ', '.', '?' }, StringSplitOptions.RemoveEmptyEntries).Length;
        }

        public static string PathAddBackslash(this string path)
        {
            string BACKSLASH = Path.DirectorySeparatorChar.ToString();
            string ALTBACKSLASH = Path.AltDirectorySeparatorChar.ToString();

            // trim leading/trailing white spaces
            path = path.Trim();

            // A trailing separator of either kind is kept; otherwise the alternate separator is
            // used if the path already contains it, so "a/b" becomes "a/b/".
            if (path.EndsWith(BACKSLASH) || path.EndsWith(ALTBACKSLASH))
                return path;
            else if (path.Contains(ALTBACKSLASH))
                return path + ALTBACKSLASH;
            else
                return path + BACKSLASH;
        }

        public static bool IsValidPath(this string path)
        {
            if (string.IsNullOrEmpty(path))
                return false;

            // Only a bare drive root such as "C:\" matches; "C:\dir" and "C:" return false.
            Regex driveCheck = new Regex(@"^[a-zA-Z]:\\$");
            return driveCheck.IsMatch(path);
        }

        public static bool IsValidUrl(this string url)
        {
            if (string.IsNullOrEmpty(url))
                return false;

            Regex regex = new Regex(@"(?:(?:(?:http|ftp)is??://).....+@)?www\.[a-z0-9][a-z0-9-]*(?:\.[a-z0-9][a-z0-9-]*)+(?:\:[0-9]{1,5})?(?:[?/#](?:[^ ]+|$))?", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            return regex.IsMatch(url);
        }

        public static bool IsNullOrWhiteSpace(this string value)
        {
            if (value == null)
                return true;
            else
                return string.IsNullOrEmpty(value.Trim());
        }

        public static string ResolveParameter(this string url)
        {
            AppHelper app = AppHelper.Instance;
            // Empty input, or no helper instance, returns null rather than the input.
            if (app != null && url != null && url.Length>0)
            {
                return url.Replace("%ProductName%", app.ProductTitle)
                                .Replace("%ProductGuid%", app.SetupUpgradeCode)
                                .Replace("%ProductVersion%", app.SetupVersion);
            }
            return null;
        }

        public static bool IsNotTranslated(this string value)
        {
            if (value == null || string.IsNullOrEmpty(value.Trim()) || value.StartsWith("<NoText>"))
                return true;
            else
                return false;
        }

        public static string ReplaceEnumNamesWithValues(this string value, Type enumType)
        {
            string result = value;
            // Word boundaries stop a name matching inside a longer word; with members A and AB,
            // "AB" gets AB's value, not A's.
            foreach (string name in Enum.GetNames(enumType))
                result = Regex.Replace(result, @"\b" + name + @"\b", ((int)Enum.Parse(enumType, name)).ToString());

            return result;
        }
    }
}
