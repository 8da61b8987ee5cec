using System.Collections.ObjectModel;

namespace DownloadData
{
    /// <summary>
    /// Container für eine ObservableCollection vom Typ FlashVideo
    /// </summary>
    public class FlashVideoData : ObservableCollection<FlashVideo>
    {
    }
}
