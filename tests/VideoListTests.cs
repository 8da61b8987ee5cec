using Xunit;

namespace MovieSaver4.Tests
{
	public class VideoListTests
	{
		// Clipboard and drag/drop lines: a http(s) page URL is taken (trimmed), other text or schemes are not.
		[Fact]
		public void DroppedLineGivesPageUrlOnly()
		{
			Assert.Equal("https://example.org/watch?v=1", UrlHandler.ConvertUrl("  https://example.org/watch?v=1 "));
			Assert.Null(UrlHandler.ConvertUrl("some text"));
			Assert.Null(UrlHandler.ConvertUrl("ftp://example.org/a.mp4"));
		}
	}
}
