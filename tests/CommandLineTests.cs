using Ralbevel.Commandline;
using Xunit;

namespace MovieSaver4.Tests
{
	public class CommandLineTests
	{
		// Tracing's switches (/tf file, /tl level) are found by their key with its '/', and a value keeps its own '/' and '-'.
		[Fact]
		public void SwitchKeepsItsPrefixAndItsValueKeepsSlashesAndHyphens()
		{
			var parameters = new ParametersParser("MovieSaver4.exe /tf=C:/logs/a-b.log /tl=-1", false, '=');
			Assert.True(parameters.HasKeyAndValue("/tf"));
			Assert.Equal("C:/logs/a-b.log", parameters.GetFirstParameterOrDefault("/tf").Value);
			Assert.Equal("-1", parameters.GetFirstParameterOrDefault("/tl").Value);
		}
	}
}
