using System.Collections.Generic;
using DownloadData;
using Xunit;

namespace MovieSaver4.Tests
{
	public class VideoListTests
	{
		// Clipboard and drag/drop lines: a http(s) page URL is taken (trimmed), any other text is not.
		[Fact]
		public void DroppedLineGivesPageUrlOnly()
		{
			Assert.Equal("https://example.org/watch?v=1", UrlHandler.ConvertUrl("  https://example.org/watch?v=1 "));
			Assert.Null(UrlHandler.ConvertUrl("some text"));
			Assert.Null(UrlHandler.ConvertUrl("ftp://example.org/a.mp4"));
			Assert.Null(UrlHandler.ConvertUrl("/home/user/a.mp4"));
		}

		// A list entry starts PENDING (start queues it), the list shows its name, and status and progress
		// changes reach the bound views. (The status text is read through TranslationManager: WPF only.)
		[Fact]
		public void ListEntryStartsPendingAndReportsChanges()
		{
			var video = new FlashVideo("clip.mp4", "http://127.0.0.1/clip.mp4");
			var changes = new List<string>();
			video.PropertyChanged += (s, e) => changes.Add(e.PropertyName);
			Assert.Equal(ResultStatus.PENDING, video.StatusEnum);
			Assert.Equal("clip.mp4", video.ToString());
			video.StatusEnum = ResultStatus.DOWNLOADING;
			video.ProgressValue = 40;
			Assert.Equal(2, changes.Count);
		}
	}
}
