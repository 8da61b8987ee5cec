using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml.Linq;
using Ralbevel.ApplicationAssembly;
using Ralbevel.Localization;
using Ralbevel.Registration.RegSys4;
using Ralbevel.Registration.RegSys4.UI;
using Xunit;

namespace MovieSaver4.Tests
{
	public class TranslationTests
	{
		static HashSet<string> Names(Assembly asm, string resx)
		{
			Stream file = null;
			using (var reader = new ResourceReader(asm.GetManifestResourceStream(asm.GetName().Name + ".g.resources")))
				foreach (DictionaryEntry e in reader)
					if ((string)e.Key == resx) file = (Stream)e.Value;
			return new HashSet<string>(XDocument.Load(file).Root.Elements("data").Select(d => d.Attribute("name").Value));
		}

		// The neutral texts ship among the WPF resources where ResXResourceReader reads them (the language
		// discovery scans the same table): the 001 file with every key that 001 names, the program's own file
		// with the keys that 004 names.
		[Fact]
		public void NeutralFilesHoldEveryNamedKey()
		{
			var keys = new[] { typeof(TKeyConst), typeof(EMApplicationAssembly.ML), typeof(RegSys4.ML) }.SelectMany(t => t.GetFields()).Select(f => (string)f.GetValue(null)).Concat(new[] { "S_FRM_REGSUSERREGISTRATIONHEADING",
				"DIALOG_ERROR_TITLE", "IDS_DLG_T0_UPDATE_AVAILABLE", "Update.Main.HeaderMessage", "sm_usage_removed_feature",
				"smdSubscriptionOverview", "_pleaseEnterYourEmail", "common_internetconnection_missing", "DownloadFailed" });
			Assert.Empty(keys.Except(Names(typeof(TranslationManager).Assembly, "localization/resources.resx")));
			Assert.Empty(new[] { "title", "season", "episode" }.Except(Names(Assembly.Load("MovieSaver4"), "properties/resources.resx")));
		}

		class Texts : ITranslationProvider
		{
			public object Translate(string key) { return key == "two" ? @"a\nb" : null; }
			public bool HasKey(string key, CultureInfo culture) { return false; }
			public IList<CultureInfo> Languages { get { return new List<CultureInfo>(); } }
		}

		// A key without a text gives the undefined-translation text (also when formatted); stored "\n" become line breaks.
		[Fact]
		public void UnknownKeyFallsBackAndLineBreaksExpand()
		{
			var manager = new TranslationManager { TranslationProvider = new Texts() };
			Assert.Equal("a\nb", manager.GetString("two"));
			Assert.Equal(string.Format(CustomTranslationRes.UndefinedTranslation, "none"), manager.Translate("none"));
			Assert.Equal(string.Format(CustomTranslationRes.UndefinedTranslation, "none"), manager.FormatTranslation("none", 1));
		}
	}
}
