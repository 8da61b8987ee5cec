using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using Ralbevel.ApplicationUtils;

[assembly: AssemblyTitle("MovieSaver4")]
[assembly: AssemblyDescription("MovieSaver4")]
[assembly: AssemblyCompany("Ralbevel")]
[assembly: AssemblyProduct("MovieSaver4")]
[assembly: AssemblyCopyright("Copyright © Ralbevel")]
[assembly: AssemblyTrademark("")]
[assembly: ComVisible(false)]
[assembly: NeutralResourcesLanguage("en-US")]
[assembly: AssemblyVersion("4.0.0.0")]
[assembly: AssemblyFileVersion("4.0.0.0")]

// read by Ralbevel's EMApplicationAssembly, AppHelper and TranslationManager
[assembly: AssemblyEMRegSysVersion(EMREGSYSMODEL.EMRegSysModelVersion4)]
[assembly: AssemblySolteVanVersion(SOLTEVANVERSION.SolteVanVersion1)]
[assembly: AssemblySearchForUpdate(true)]
[assembly: AssemblyTranslationProvider(Ralbevel.Localization.TranslationProviderType.Resx)]
