using System.Resources;

namespace MovieSaver4.Properties
{
    /// <summary>
    /// The program's texts in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager("MovieSaver4.Properties.Resources", typeof(Resources).Assembly);

        internal static string MainWindow_PortalUnreachable => ResourceManager.GetString("MainWindow_PortalUnreachable");
        internal static string MainWindow_OutputDirectoryInvalid => ResourceManager.GetString("MainWindow_OutputDirectoryInvalid");
        internal static string MainWindow_UnableToCancelConversion => ResourceManager.GetString("MainWindow_UnableToCancelConversion");
        internal static string ucVideoList_startDownload_startDownload => ResourceManager.GetString("ucVideoList_startDownload_startDownload");
    }
}
