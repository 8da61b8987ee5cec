using System.IO;
using Ralbevel.ApplicationUtils;
using Xunit;

namespace MovieSaver4.Tests
{
	public class EMPathTests
	{
		// The converter's output name: an existing "a (3).mp3" continues at (4), a free name stays.
		[Fact]
		public void UniqueFilePathContinuesNumbering()
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			string taken = Path.Combine(dir, "a (3).mp3");
			File.WriteAllText(taken, "");
			Assert.Equal(Path.Combine(dir, "a (4).mp3"), EMPath.GetUniqueFilePath(taken));
			Assert.Equal(Path.Combine(dir, "b.mp3"), EMPath.GetUniqueFilePath(Path.Combine(dir, "b.mp3")));
			Directory.Delete(dir, true);
		}
	}
}
