/*
 * Runs the external yt-dlp program behind an event-driven API. Login starts a yt-dlp run that
 * lists a page's videos, and Download starts one that fetches a single video. Both go through
 * start, which applies the parallel limits from the settings, hands out ids and reads yt-dlp's
 * output on a pool thread. Results from searches stay in the shared results list, so a later
 * Download of the same FileUrl reuses its page URL and playlist position. Running jobs stay in
 * jobs under its lock until their process exits, which lets CancelPendingRequests find and kill
 * them.
 */
using SolteVan.Exceptions;
using SolteVan.Helper;
using SolteVan.Internals;
using SolteVan.Portals;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace SolteVan
{
    public interface IVideosites
    {
        event DownloadProgress OnProgress;
        event SearchProgress OnSearch;
        event InitFinished OnInit;
        event SearchFinished OnSearchFinished;
        event SearchCancelled OnSearchCancelled;
        event DownloadWarning OnWarning;
        event SearchWarning OnError;
        event DownloadFinished OnDownloadFinished;
        event DownloadCancelled OnDownloadCancelled;

        VideositesQualities[] AviableQualities { get; }
        void initVideosites(IVideositesSettings settings);
        VideositesPortals GetPortalForUrl(Uri url);
        IVideositesCredentials GetVideoSiteCredentials(VideositesPortals portal);
        int Login(VideositesPortals portal, Uri url, IVideositesCredentials credentials);
        int Download(string url, string folder, VideositesQualities quality, bool allowOtherQualities);
        void CancelPendingRequests();
    }

    /// <summary>
    /// The video-sites library. Finding a page's media and fetching it is handed on to yt-dlp (which uses
    /// ffmpeg). Searches and downloads run in the background and raise their events on worker threads.
    /// </summary>
    public class Videosites : IVideosites
    {
        public event DownloadProgress OnProgress;
        public event SearchProgress OnSearch;
        public event InitFinished OnInit;
        public event SearchFinished OnSearchFinished;
        public event SearchCancelled OnSearchCancelled;
        public event DownloadWarning OnWarning;
        public event SearchWarning OnError;
        public event DownloadFinished OnDownloadFinished;
        public event DownloadCancelled OnDownloadCancelled;

        // Host names of portals whose own name is not in their host.
        private static readonly Dictionary<VideositesPortals, string[]> hostNames = new Dictionary<VideositesPortals, string[]>
        {
            { VideositesPortals.Archiveorgmovies, new[] { "archive" } },
            { VideositesPortals.Youtube, new[] { "youtu" } },
            { VideositesPortals.Bliptv, new[] { "blip" } },
            { VideositesPortals.Googlevideos, new[] { "video.google" } },
        };

        // yt-dlp format choice for each quality (by picture height).
        private static readonly Dictionary<VideositesQualities, string> formats = new Dictionary<VideositesQualities, string>
        {
            { VideositesQualities.Best, "bv*+ba/b" },
            { VideositesQualities.FULL_HA, "bv*[height>720]+ba/b[height>720]" },
            { VideositesQualities.Standard, "bv*[height<=480]+ba/b[height<=480]" },
        };

        /// <summary>
        /// One running yt-dlp process. Portal and IsDownload are what the limits in start count.
        /// Cancelled makes the exit callback report a cancel instead of a failure.
        /// </summary>
        private class Job
        {
            public VideositesPortals Portal;
            public bool IsDownload;
            public Process Process;
            public bool Cancelled;
        }

        private IVideositesSettings settings = new VideositesSettings();
        /// <summary>
        /// Running jobs by id, guarded by locking the dictionary itself. start adds an entry and
        /// the job's worker removes it once the process has exited.
        /// </summary>
        private readonly Dictionary<int, Job> jobs = new Dictionary<int, Job>();
        /// <summary>
        /// Each distinct result the searches produced, matched by FileUrl. It is locked because
        /// search callbacks and Download run on different threads.
        /// </summary>
        private readonly List<VideositesSearchResult> results = new List<VideositesSearchResult>();
        /// <summary>
        /// Only incremented under the jobs lock, so ids start at 1 and never repeat, which leaves
        /// -1 free to mean "not started".
        /// </summary>
        private int lastId;

        public VideositesQualities[] AviableQualities
        {
            get { return (VideositesQualities[])Enum.GetValues(typeof(VideositesQualities)); }
        }

        /// <summary>
        /// Takes the limits and the ffmpeg path; OnInit tells whether yt-dlp can be run.
        /// </summary>
        public void initVideosites(IVideositesSettings settings)
        {
            this.settings = settings;
            try
            {
                // Runs "yt-dlp --version" only to see whether the program starts. A missing
                // executable throws from Process.Start and ends in the same catch as a non-zero
                // exit.
                using (Process p = Process.Start(startInfo("--version")))
                {
                    // Stdout is drained before WaitForExit so the child can't block on a full
                    // pipe. Stderr is read only after a failed exit.
                    p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    if (p.ExitCode != 0)
                        throw new Exception(p.StandardError.ReadToEnd());
                }
            }
            catch (Exception ex)
            {
                OnInit?.Invoke(false, new InitializationException("yt-dlp: " + ex.Message));
                return;
            }
            OnInit?.Invoke(true, null);
        }

        public VideositesPortals GetPortalForUrl(Uri url)
        {
            string host = "." + url.Host.ToLowerInvariant() + ".";
            // Portals are tried in enum order and the first match wins. Unknown is skipped because
            // it is the answer when nothing matches.
            foreach (VideositesPortals portal in Enum.GetValues(typeof(VideositesPortals)))
            {
                if (portal == VideositesPortals.Unknown)
                    continue;
                // The candidates are the portal info's special host names, the lowercased enum
                // name (Dreisat gives "dreisat") and any extras from hostNames.
                List<string> names = portalInfo(portal).getSpecialHostNames();
                names.Add(portal.ToString().ToLowerInvariant());
                if (hostNames.ContainsKey(portal))
                    names.AddRange(hostNames[portal]);
                // A name may span several labels: "video.google" matches ".video.google.com.".
                if (names.Any(n => host.Contains("." + n.ToLowerInvariant() + ".")))
                    return portal;
            }
            return VideositesPortals.Unknown;
        }

        public IVideositesCredentials GetVideoSiteCredentials(VideositesPortals portal)
        {
            // portalInfo falls back to the base portal info for a portal without its own type,
            // Unknown included.
            return portalInfo(portal).getCredentialObject();
        }

        /// <summary>
        /// Searches the page for videos (yt-dlp lists them) and raises OnSearch for each, then OnSearchFinished;
        /// errors go to OnError. Returns the search id, -1 when it did not start.
        /// </summary>
        public int Login(VideositesPortals portal, Uri url, IVideositesCredentials credentials)
        {
            // Unknown is refused before any process starts and is reported through OnError with id
            // -1.
            if (portal == VideositesPortals.Unknown)
            {
                OnError?.Invoke(portal, -1, new TheSpecifiedPortalIsUnknown());
                return -1;
            }
            // The line callback fills this list and the exit callback reads it, both on the job's
            // worker thread, so it needs no lock.
            var found = new List<VideositesSearchResult>();
            // -O prints one tab-separated line per video: file name from title and extension,
            // media URL (the page URL when there is none), page URL and playlist position.
            int id = start(portal, false, "-O " + quote("%(title)s.%(ext)s\t%(url,webpage_url)s\t%(webpage_url)s\t%(playlist_index)s") + " " + quote(url.AbsoluteUri),
                (searchId, line) =>
                {
                    string[] f = line.Split('\t');
                    int index;
                    // Lines that don't have exactly four fields are skipped. A playlist position
                    // that isn't a number gives PageIndex 0.
                    if (f.Length == 4)
                        found.Add(new VideositesSearchResult { FileName = f[0], FileUrl = f[1], VideoPageUrl = f[2], PageIndex = int.TryParse(f[3], out index) ? index : 0, Portal = portal });
                },
                (searchId, job, error) =>
                {
                    // Cancel is checked first, so a killed search raises only OnSearchCancelled
                    // and never OnSearchFinished.
                    if (job.Cancelled)
                    {
                        OnSearchCancelled?.Invoke(portal, searchId);
                        return;
                    }
                    if (found.Count == 0)
                    {
                        // Wraps the last "ERROR:" line from stderr (null if there was none) and
                        // raises it both as an error and as the search's finish.
                        var ex = new NoSearchResultsFound(error);
                        OnError?.Invoke(portal, searchId, ex);
                        OnSearchFinished?.Invoke(portal, searchId, ex);
                        return;
                    }
                    // A video found again is the result already known, so the list entry holding it gets its download's events.
                    lock (results)
                        for (int i = 0; i < found.Count; i++)
                        {
                            // A result already in the list replaces the new one, so both searches
                            // and Download share one object for that FileUrl.
                            VideositesSearchResult known = results.FirstOrDefault(r => r.FileUrl == found[i].FileUrl);
                            if (known != null) found[i] = known; else results.Add(found[i]);
                        }
                    for (int i = 0; i < found.Count; i++)
                        OnSearch?.Invoke(portal, searchId, found[i], 100.0 * (i + 1) / found.Count, i + 1, found.Count);
                    OnSearchFinished?.Invoke(portal, searchId, null);
                });
            // Every -1 from start is reported as MaxParallelSearchesReached, including the case
            // where yt-dlp could not be started.
            if (id == -1)
                OnError?.Invoke(portal, -1, new MaxParallelSearchesReached());
            return id;
        }

        /// <summary>
        /// Downloads a found video (by its FileUrl: that one video of its page; else the address itself) into folder. Raises OnProgress, then
        /// OnDownloadFinished with the file; on a failure OnWarning, on a cancel OnDownloadCancelled, each followed
        /// by OnDownloadFinished with an empty path. Returns the download id, -1 when a limit stops it or yt-dlp can't be run.
        /// </summary>
        public int Download(string url, string folder, VideositesQualities quality, bool allowOtherQualities)
        {
            VideositesSearchResult result;
            lock (results)
                result = results.LastOrDefault(r => r.FileUrl == url);
            // An address no search produced gets a result used only for this download. Its page
            // URL is the address itself. Its portal comes from the host, or is Unknown when the
            // text is not an absolute URI. It isn't added to results.
            if (result == null)
            {
                Uri uri;
                result = new VideositesSearchResult { FileUrl = url, VideoPageUrl = url, Portal = Uri.TryCreate(url, UriKind.Absolute, out uri) ? GetPortalForUrl(uri) : VideositesPortals.Unknown };
            }
            // Unfinished parts stay in a folder of their own, so a cancel or an error leaves nothing in the target.
            string temp = Path.Combine(Path.GetTempPath(), "SolteVan-" + Guid.NewGuid().ToString("N"));
            // Joins the lookup order's yt-dlp choices with "/", yt-dlp's fallback separator.
            // allowOtherQualities appends "/b" so any single file is the last resort.
            string format = string.Join("/", VideositesHelper.getLookupOrder(quality, allowOtherQualities).Select(q => formats[q])) + (allowOtherQualities ? "/b" : "");
            // The line callback writes this and the exit callback reads it, both on the job's
            // worker thread.
            string localPath = null;
            // A PageIndex above 0 picks that playlist item. Each progress line starts with "P" and
            // carries percent, downloaded bytes, total or estimate (0 if neither) and exact total
            // (empty if unknown). after_move:filepath prints the final path, and temp: keeps
            // partial files in the folder made above.
            return start(result.Portal, true, "--no-playlist " + (result.PageIndex > 0 ? "--playlist-items " + result.PageIndex + " " : "") + "--newline --progress -f " + quote(format)
                + " --progress-template " + quote("download:P|%(progress._percent_str)s|%(progress.downloaded_bytes)s|%(progress.total_bytes,progress.total_bytes_estimate|0)s|%(progress.total_bytes|)s")
                + " -O after_move:filepath -P " + quote(Path.GetFullPath(folder)) + " -P " + quote("temp:" + temp) + " -o " + quote("%(title)s.%(ext)s") + " " + quote(result.VideoPageUrl),
                (id, line) =>
                {
                    string[] f = line.Split('|');
                    double percent;
                    long received, total;
                    // Any line not shaped like progress is taken as the file path, so the last one
                    // wins. "P| 42.0%|1048576|2500000|" raises 42.0 with total 2500000, and
                    // totalIsEstimate is true because the last field is empty.
                    if (f.Length != 5 || f[0] != "P")
                        localPath = line.Trim();
                    else if (double.TryParse(f[1].Trim().TrimEnd('%'), NumberStyles.Float, CultureInfo.InvariantCulture, out percent))
                        OnProgress?.Invoke(result.Portal, id, result, percent, long.TryParse(f[2], out received) ? received : 0, long.TryParse(f[3], out total) ? total : 0, f[4].Length == 0);
                },
                (id, job, error) =>
                {
                    // The temp folder is removed on every outcome. Errors are ignored, for example
                    // when yt-dlp never created it.
                    try { Directory.Delete(temp, true); } catch { }
                    if (job.Cancelled)
                    {
                        OnDownloadCancelled?.Invoke(result.Portal, id, result, new DownloadCancelledByUser());
                        localPath = null;
                    }
                    else if (job.Process.ExitCode != 0 || !File.Exists(localPath))
                    {
                        // This also covers a zero exit with no file on disk: File.Exists is false
                        // for a null localPath.
                        OnWarning?.Invoke(result.Portal, id, result, new DownloaderFailed());
                        localPath = null;
                    }
                    // Each outcome ends with exactly one OnDownloadFinished. An empty string,
                    // never null, means no file.
                    OnDownloadFinished?.Invoke(result.Portal, id, result, localPath ?? string.Empty);
                });
        }

        /// <summary>
        /// Ends every running search and download.
        /// </summary>
        public void CancelPendingRequests()
        {
            // Jobs that exit meanwhile wait on this lock before removing themselves, so the loop
            // sees a stable dictionary. Kill errors are ignored, for example for a process that
            // already ended.
            lock (jobs)
            {
                foreach (Job job in jobs.Values)
                {
                    // This is set before the kill, so the exit callback, which runs only after
                    // WaitForExit returns, sees it.
                    job.Cancelled = true;
                    try { kill(job.Process); } catch { }
                }
            }
        }

        // Runs yt-dlp within the limits: each output line goes to onLine, then onExit gets the last error line.
        private int start(VideositesPortals portal, bool isDownload, string arguments, Action<int, string> onLine, Action<int, Job, string> onExit)
        {
            var job = new Job { Portal = portal, IsDownload = isDownload };
            int id;
            lock (jobs)
            {
                // Only jobs of the same kind count. With the default limit of 3 downloads, a
                // fourth returns -1 while searches still start. The check and the insert share one
                // lock so two callers can't both take the last slot.
                var running = jobs.Values.Where(j => j.IsDownload == isDownload).ToList();
                if (running.Count >= (isDownload ? settings.MaxParallelDownloadsOverall : settings.MaxParallelSearchesOverall)
                    || running.Count(j => j.Portal == portal) >= (isDownload ? settings.MaxParallelDownloadsPerPortal : settings.MaxParallelSearchesPerPortal))
                    return -1;
                try { job.Process = Process.Start(startInfo(arguments)); }
                catch (System.ComponentModel.Win32Exception) { return -1; } // yt-dlp can't be run: not started
                id = ++lastId;
                jobs[id] = job;
            }
            Task.Run(() =>
            {
                // Stderr is read asynchronously while stdout is read line by line, so neither pipe
                // fills and stalls yt-dlp.
                Task<string> error = job.Process.StandardError.ReadToEndAsync();
                string line;
                while ((line = job.Process.StandardOutput.ReadLine()) != null)
                    onLine(id, line);
                job.Process.WaitForExit();
                // The entry is removed before onExit, so the slot is already free for a handler
                // that starts a new job from a finish event.
                lock (jobs)
                    jobs.Remove(id);
                onExit(id, job, error.Result.Split('\n').LastOrDefault(l => l.StartsWith("ERROR:"))?.Trim());
                // The process is disposed only after onExit, because the download callback reads
                // ExitCode.
                job.Process.Dispose();
            });
            return id;
        }

        // On Windows yt-dlp.exe is a launcher whose child does the work (and runs ffmpeg): end the whole tree there.
        private static void kill(Process process)
        {
            // On Windows, taskkill /T ends the whole process tree. If taskkill can't be started,
            // Process.Kill() ends only this process.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                try
                {
                    using (Process taskkill = Process.Start(new ProcessStartInfo("taskkill", "/T /F /PID " + process.Id) { UseShellExecute = false, CreateNoWindow = true }))
                        taskkill.WaitForExit();
                    // Returns without checking taskkill's exit code.
                    return;
                }
                catch (System.ComponentModel.Win32Exception) { }
            process.Kill();
        }

        private ProcessStartInfo startInfo(string arguments)
        {
            string ffmpeg = settings.PathToFFmpegExe;
            // ffmpeg's location is passed only when the file exists. "--encoding utf-8" matches
            // the UTF-8 readers below, so non-ASCII titles and paths come through intact.
            return new ProcessStartInfo("yt-dlp", "--no-warnings --encoding utf-8 " + (File.Exists(ffmpeg) ? "--ffmpeg-location " + quote(ffmpeg) + " " : "") + arguments)
            {
                // UseShellExecute must be false for the stream redirection to work.
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                StandardErrorEncoding = Encoding.UTF8
            };
        }

        // One command-line argument, quoted the way the C runtime splits them.
        private static string quote(string s)
        {
            // A run of backslashes before a quote or at the end is doubled, and the quote is
            // escaped. C:\dir\ becomes "C:\dir\\" so the last backslash can't escape the closing
            // quote, and a"b becomes "a\"b".
            return "\"" + Regex.Replace(s, @"(\\*)(""|$)", m => m.Groups[1].Value + m.Groups[1].Value + (m.Groups[2].Value.Length > 0 ? "\\\"" : "")) + "\"";
        }

        private static PortalBase_PortalInfo portalInfo(VideositesPortals portal)
        {
            // The type name repeats the enum name: Youtube gives
            // "SolteVan.Portals.Youtube.Youtube_PortalInfo". Activator needs a public
            // parameterless constructor.
            Type type = typeof(Videosites).Assembly.GetType("SolteVan.Portals." + portal + "." + portal + "_PortalInfo");
            return type == null ? new PortalBase_PortalInfo() : (PortalBase_PortalInfo)Activator.CreateInstance(type);
        }
    }
}
