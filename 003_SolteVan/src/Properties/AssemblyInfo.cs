using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("SolteVan")]
[assembly: AssemblyDescription("SolteVan")]
[assembly: AssemblyCompany("Ralbevel")]
[assembly: AssemblyProduct("SolteVan")]
[assembly: AssemblyCopyright("Copyright © Ralbevel")]
[assembly: ComVisible(false)]
// 1.0.0.0 goes with SOLTEVANVERSION.SolteVanVersion1, the version the update check compares with the server's
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
