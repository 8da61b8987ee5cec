/*
 * Returns the given path when no file exists there; otherwise it returns the first free sibling
 * path formed by adding or incrementing a " (n)" counter before the extension.
 */
using System.IO;
using System.Text.RegularExpressions;

namespace Ralbevel.ApplicationUtils
{
    public static class EMPath
    {
        public static string GetUniqueFilePath(string filepath)
        {
            if (File.Exists(filepath))
            {
                string path = Path.GetDirectoryName(filepath);
                string filename = Path.GetFileNameWithoutExtension(filepath);
                string extension = Path.GetExtension(filepath);
                int number = 0;

                // A name already ending in " (n)" continues counting from n, so an existing
                // "report (2).txt" yields "report (3).txt", not "report (2) (1).txt".
                Match regex = Regex.Match(filename, @"^(.+) \((\d+)\)$");

                if (regex.Success)
                {
                    filename = regex.Groups[1].Value;
                    number = int.Parse(regex.Groups[2].Value);
                }

                // The counter rises until a free name appears: with "a.txt" and "a (1).txt" both
                // present, the result is "a (2).txt".
                do
                {
                    number++;
                    filepath = Path.Combine(path, string.Format("{0} ({1}){2}", filename, number, extension));
                }
                while (File.Exists(filepath));
            }

            return filepath;
        }
    }
}
