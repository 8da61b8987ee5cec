/*
 * Runs the Videosites library end to end against a local HTTP server. xUnit builds a new instance
 * for each test, so every test gets a fresh temp folder with a two-second ffmpeg clip, a free
 * loopback port and an HttpListener serving files from that folder. A test registers handlers on
 * the Videosites events, starts a Login or Download, and then blocks on the shared done signal,
 * which its handlers set. Each wait times out after 60 seconds, so a missing event fails the test
 * instead of hanging it. Dispose cancels the pending requests before it closes the server and
 * deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SolteVan;
using Xunit;

namespace MovieSaver4.Tests
{
	// The library hands on to yt-dlp; a clip made with ffmpeg is served slowly from 127.0.0.1.
	public class SolteVanTests : IDisposable
	{
		readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		readonly HttpListener server = new HttpListener();
		readonly Videosites sites = new Videosites();
		/// <summary>
		/// Shared by all handlers of a test. Tests Reset it before each new step, so a Set left
		/// over from the previous step cannot satisfy the next Wait.
		/// </summary>
		readonly ManualResetEventSlim done = new ManualResetEventSlim();
		readonly string url, clip, outDir;

		public SolteVanTests()
		{
			clip = Path.Combine(dir, "clip.mp4");
			outDir = Directory.CreateDirectory(Path.Combine(dir, "out")).FullName;
			Process.Start("ffmpeg", "-loglevel error -f lavfi -i testsrc=d=2:s=320x240 -f lavfi -i sine=d=2 -shortest " + clip).WaitForExit();
			// Port 0 makes the OS choose a free port. The port is read and released again, so that
			// the HttpListener below can bind to it.
			var free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
			free.Stop();
			// The "+" host matches any Host header, so requests for other host names that are sent
			// through this server as a proxy are still answered.
			server.Prefixes.Add("http://+:" + new Uri(url).Port + "/"); // also answers as the proxy of other hosts
			server.Start();
			// Accept loop. Each request is served on the thread pool, so one slow response does
			// not hold up the next request. GetContext throws once Dispose closes the server, and
			// the empty catch then ends the thread.
			new Thread(() => { try { while (true) { var c = server.GetContext(); ThreadPool.QueueUserWorkItem(_ => Serve(c)); } } catch { } }) { IsBackground = true }.Start();
		}

		void Serve(HttpListenerContext c)
		{
			try
			{
				// The request path names a file in the test folder, so "/clip.mp4" maps to
				// dir/clip.mp4.
				string file = Path.Combine(dir, c.Request.Url.AbsolutePath.TrimStart('/'));
				// A missing file gives 404. The none.mp4 cases of the cancel test depend on this
				// for their failure events.
				if (!File.Exists(file)) { c.Response.StatusCode = 404; c.Response.Close(); return; }
				byte[] data = File.ReadAllBytes(file);
				c.Response.ContentType = file.EndsWith(".html") ? "text/html" : "video/mp4";
				c.Response.ContentLength64 = data.Length;
				// Paced sending gives the library time to report progress and to be cancelled. The
				// sleep follows every chunk, so a 100,000-byte file goes out in 49 chunks and
				// takes about 2 seconds.
				for (int i = 0; i < data.Length; i += 2048, Thread.Sleep(40))
					c.Response.OutputStream.Write(data, i, Math.Min(2048, data.Length - i));
				c.Response.Close();
			}
			catch { }
		}

		public void Dispose()
		{
			// Stops running downloads first, so that they do not still hold files in the folder
			// when it is deleted.
			sites.CancelPendingRequests();
			server.Close();
			Directory.Delete(dir, true);
		}

		[Fact]
		public void PortalFromHostName()
		{
			Assert.Equal(VideositesPortals.Youtube, sites.GetPortalForUrl(new Uri("https://www.youtube.com/watch?v=a")));
			Assert.Equal(VideositesPortals.Archiveorgmovies, sites.GetPortalForUrl(new Uri("https://archive.org/details/a")));
			Assert.Equal(VideositesPortals.Dreisat, sites.GetPortalForUrl(new Uri("https://www.3sat.de/film/a.html")));
			// A host that is not known gives Unknown even when the path contains a portal's name.
			Assert.Equal(VideositesPortals.Unknown, sites.GetPortalForUrl(new Uri("https://example.org/youtube.mp4")));
		}

		[Fact]
		public void LoginFindsTheClipAndDownloadWritesIt()
		{
			IVideositesSearchResult found = null, finished = null;
			string path = null;
			double progress = 0;
			sites.OnSearch += (p, id, r, v, n, total) => found = r;
			sites.OnSearchFinished += (p, id, e) => done.Set();
			sites.Login(VideositesPortals.Arte, new Uri(url + "clip.mp4"), null);
			Assert.True(done.Wait(60000));
			Assert.Equal("clip.mp4", found.FileName);
			Assert.Equal(url + "clip.mp4", found.FileUrl);
			Assert.Equal(VideositesPortals.Arte, found.Portal);

			done.Reset();
			sites.OnProgress += (p, id, r, v, got, total, estimate) => progress = v;
			sites.OnDownloadFinished += (p, id, r, f) => { finished = r; path = f; done.Set(); };
			// Download returns an id, or -1 when the download is not started.
			Assert.NotEqual(-1, sites.Download(found.FileUrl, outDir, VideositesQualities.FULL_HA, true));
			Assert.True(done.Wait(60000));
			Assert.Equal(100, progress);
			// The finished event hands back the same result object that the search produced.
			Assert.Same(found, finished);
			Assert.Equal(Path.Combine(outDir, "clip.mp4"), path);
			Assert.Equal(File.ReadAllBytes(clip), File.ReadAllBytes(path));
		}

		// A page with two videos (reached as www.vevo.example through the test's server as yt-dlp's proxy): each
		// found entry downloads its own video.
		[Fact]
		public void EachVideoOfAPageDownloadsItsOwnFile()
		{
			string other = Path.Combine(dir, "other.mp4");
			// A second clip with a smaller frame and a shorter length, so that its bytes differ
			// from clip.mp4.
			Process.Start("ffmpeg", "-loglevel error -f lavfi -i testsrc=d=1:s=160x120 -f lavfi -i sine=d=1 -shortest " + other).WaitForExit();
			File.WriteAllText(Path.Combine(dir, "two.html"), "<html><head><title>Two clips</title></head><body><video src=\"/clip.mp4\"></video><video src=\"/other.mp4\"></video></body></html>");
			var found = new List<IVideositesSearchResult>();
			var paths = new Dictionary<IVideositesSearchResult, string>();
			sites.OnSearch += (p, id, r, v, n, total) => found.Add(r);
			sites.OnSearchFinished += (p, id, e) => done.Set();
			sites.OnDownloadFinished += (p, id, r, f) => { paths[r] = f; done.Set(); };
			Environment.SetEnvironmentVariable("http_proxy", url);
			try
			{
				var page = new Uri("http://www.vevo.example/two.html");
				sites.Login(sites.GetPortalForUrl(page), page, null);
				Assert.True(done.Wait(60000));
				Assert.Equal(2, found.Count);
				foreach (IVideositesSearchResult r in found)
				{
					done.Reset();
					sites.Download(r.FileUrl, outDir, VideositesQualities.Best, true);
					Assert.True(done.Wait(60000));
				}
			}
			finally { Environment.SetEnvironmentVariable("http_proxy", null); }
			// The results come in page order: the first one is clip.mp4 and the second is
			// other.mp4.
			Assert.Equal(File.ReadAllBytes(clip), File.ReadAllBytes(paths[found[0]]));
			Assert.Equal(File.ReadAllBytes(other), File.ReadAllBytes(paths[found[1]]));
		}

		// The page added again gives the listed result itself (the list matches entries by reference).
		[Fact]
		public void VideoFoundAgainIsTheSameResult()
		{
			var found = new List<IVideositesSearchResult>();
			sites.OnSearch += (p, id, r, v, n, total) => found.Add(r);
			sites.OnSearchFinished += (p, id, e) => done.Set();
			for (int i = 0; i < 2; i++)
			{
				done.Reset();
				sites.Login(VideositesPortals.Arte, new Uri(url + "clip.mp4"), null);
				Assert.True(done.Wait(60000));
			}
			// The second Login reports the same object, not an equal copy.
			Assert.Same(found[0], found[1]);
		}

		// A download beyond the parallel limit is not started (-1); a finished one's slot is free by its event,
		// where the list starts its next item.
		[Fact]
		public void DownloadBeyondTheLimitWaitsForAFinishedOne()
		{
			// A limit of one, both per portal and overall, leaves room for only one running
			// download.
			sites.initVideosites(new VideositesSettings { MaxParallelDownloadsPerPortal = 1, MaxParallelDownloadsOverall = 1 });
			int next = 0;
			// Only the first finish starts a new download, because of the next == 0 check. For
			// example, if the first finishes and the new one gets id 2, done waits until the
			// finish with id 2; if the new one were refused with -1, done would be set at once.
			sites.OnDownloadFinished += (p, id, r, f) => { if (next == 0) next = sites.Download(url + "clip.mp4", outDir, VideositesQualities.Best, true); if (next == -1 || id == next) done.Set(); };
			Assert.NotEqual(-1, sites.Download(url + "clip.mp4", outDir, VideositesQualities.Best, true));
			// While the first download runs, a second one is refused.
			Assert.Equal(-1, sites.Download(url + "clip.mp4", outDir, VideositesQualities.Best, true));
			Assert.True(done.Wait(60000));
			Assert.NotEqual(-1, next);
		}

		[Fact]
		public void CancelledOrFailedDownloadLeavesNoFile()
		{
			var events = new List<string>();
			// Every progress event cancels all pending requests, so the clip.mp4 download stops at
			// its first report.
			sites.OnProgress += (p, id, r, v, got, total, estimate) => sites.CancelPendingRequests();
			sites.OnDownloadCancelled += (p, id, r, e) => events.Add(e.GetType().Name);
			sites.OnWarning += (p, id, r, e) => events.Add(e.GetType().Name);
			sites.OnError += (p, id, e) => events.Add(e.GetType().Name);
			sites.OnDownloadFinished += (p, id, r, f) => { events.Add("finished " + f); done.Set(); };
			sites.OnSearchFinished += (p, id, e) => done.Set();
			foreach (string file in new[] { "clip.mp4", "none.mp4" })
			{
				done.Reset();
				sites.Download(url + file, outDir, VideositesQualities.Best, true);
				Assert.True(done.Wait(60000));
			}
			done.Reset();
			sites.Login(VideositesPortals.Arte, new Uri(url + "none.mp4"), null);
			Assert.True(done.Wait(60000));
			// Each download reports its cancel or failure and then still finishes, with an empty
			// or null path. The Login on a missing file reports NoSearchResultsFound.
			Assert.Equal(new[] { "DownloadCancelledByUser", "finished ", "DownloaderFailed", "finished ", "NoSearchResultsFound" }, events);
			// Neither the cancelled nor the failed download leaves a partial file behind.
			Assert.Empty(Directory.GetFileSystemEntries(outDir));
		}
	}
}
