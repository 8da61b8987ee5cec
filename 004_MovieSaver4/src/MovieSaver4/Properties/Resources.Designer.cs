using System.Globalization;
using System.Resources;

namespace MovieSaver4.Properties
{
    /// <summary>
    /// The program's texts in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("MovieSaver4.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string MainWindow_PortalUnreachable => ResourceManager.GetString("MainWindow_PortalUnreachable", Culture);
        internal static string MainWindow_OutputDirectoryInvalid => ResourceManager.GetString("MainWindow_OutputDirectoryInvalid", Culture);
        internal static string MainWindow_UnableToCancelConversion => ResourceManager.GetString("MainWindow_UnableToCancelConversion", Culture);
        internal static string ucVideoList_startDownload_startDownload => ResourceManager.GetString("ucVideoList_startDownload_startDownload", Culture);
    }
}
