using System.Net;

namespace Ralbevel.ApplicationAssembly
{
    /// <summary>Downloads the update installer in the background (DownloadFileAsync, progress and completion events, CancelAsync).</summary>
    public class UpdateDownloader : WebClient
    {
    }
}
