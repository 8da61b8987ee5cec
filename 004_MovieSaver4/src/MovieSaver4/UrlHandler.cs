using System;

namespace MovieSaver4
{
    /// <summary>
    /// Takes the video page URL out of a line of dropped or pasted text.
    /// </summary>
    public static class UrlHandler
    {
        /// <summary>
        /// The line as an absolute http(s) URL, or null when it holds none.
        /// </summary>
        public static string ConvertUrl(string line)
        {
            Uri uri;
            if (line == null || !Uri.TryCreate(line.Trim(), UriKind.Absolute, out uri))
                return null;
            return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps ? uri.AbsoluteUri : null;
        }
    }
}
