using System.Xml.Linq;
using Ralbevel.ApplicationAssembly;
using Ralbevel.ApplicationUtils;
using Ralbevel.Registration.RegSys4;
using Xunit;

namespace MovieSaver4.Tests
{
	public class LicenceTests
	{
		// The licence check of model 4 through RegSys4 as the program creates it: without the
		// registered component it must refuse, whatever serial is offered.
		[Fact]
		public void LicenceCheckRefusesWithoutComponent()
		{
			RegSys4 regSys = RegSys4.Instance;
			Assert.Equal(RegSys4.ApplicationState.UNREGISTERED, regSys.AppState);
			Assert.Equal("", regSys.RegisterSerial("A1B2C3-D4E5F6-G7H8I9-J1K2L3-M4N5P6"));
			Assert.Equal("", regSys.PreRegisterSerial("A1B2C3-D4E5F6-G7H8I9-J1K2L3-M4N5P6", "user@mail.example"));
			Assert.Equal(RegSys4.ApplicationState.UNREGISTERED, regSys.AppState);
			Assert.False(regSys.IsSubscriptionActive());
			Assert.Equal(0, regSys.GetRemainingSubscriptionDays());
			Assert.Equal(0, regSys.GetRemainingRuntimeDays());
			Assert.Null(regSys.GetLicenseEndDate());
			// The update and video-sites checks then read the fallback document, which offers no update.
			Assert.Null(XElement.Parse(regSys.GetUpdateInfoXML()).Element("Ubc"));
			Assert.False(new VideoSitesVersion(SOLTEVANVERSION.SolteVanVersion1).VersionCheck());
		}

		// Licence conditions (offer visibility) see the refused state: no full licence, no subscription.
		[Fact]
		public void LicenceConditionsSeeTheRefusedState()
		{
			Assert.True(RegSys4.Instance.EvaluateCondition("GetApplicationState() = UNREGISTERED"));
			Assert.False(RegSys4.Instance.EvaluateCondition("GetApplicationState() = FULL OR IsSubscriptionActive()"));
		}

		// Only the exact component messages map to an error kind; anything else stays UNKNOWN.
		[Fact]
		public void ComponentMessagesMapToErrorKinds()
		{
			Assert.Equal(RegSys4Exception.REGSYS4_ERRORCODES.LICENSE_ALREADY_EXISTS, RegSys4Exception.GetRegSys4Error("Open CreateLicense Error: 80041007").Error);
			Assert.Equal(RegSys4Exception.REGSYS4_ERRORCODES.NO_INTERNET_CONNECTION, RegSys4Exception.GetRegSys4Error("Open Error: 80070008 [17]").Error);
			Assert.Equal(RegSys4Exception.REGSYS4_ERRORCODES.UNKNOWN, RegSys4Exception.GetRegSys4Error("Class not registered").Error);
		}
	}
}
