using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Resources;
using System.Xml.Linq;
using Microsoft.Win32;

namespace Ralbevel.Localization
{
    /// <summary>
    /// A ResX reader that can be used to read a .ResX stream and to enumerate their resources.
    /// </summary>
    public sealed class ResXResourceReader : IResourceReader
    {
        /// <summary>
        /// Null after Dispose; the table null check in GetDictEnumerator is what reports a closed
        /// reader.
        /// </summary>
        private CultureInfo _cultureInfo;
        private Hashtable _table;
        /// <summary>
        /// Static and filled only inside the designer host; OnAssemblyResolve reads it from there,
        /// so it must be set before that handler is attached.
        /// </summary>
        private static List<string> _asmDirectories;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResXResourceReader"/> class.
        /// </summary>
        /// <param name="cultureInfo">The culture information.</param>
        public ResXResourceReader(CultureInfo cultureInfo)
        {
            _cultureInfo = cultureInfo;
            InitHashTable();
            InitTable(cultureInfo);
        }

        /// <summary>
        /// Intializes the the internal hashtable.
        /// </summary>
        private void InitHashTable()
        {
            _table = new Hashtable();
        }

        /// <summary>
        /// Returns an enumeration that can be used to iterate through the resources of the .resx file.
        /// </summary>
        /// <returns>An enumerator used to read the contents of a .resx file.</returns>
        public IDictionaryEnumerator GetEnumerator()
        {
            return GetDictEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetDictEnumerator();
        }

        private IDictionaryEnumerator GetDictEnumerator()
        {
            var table = _table;
            if (table == null)
            {
                throw new ObjectDisposedException(null, "Cannot read the stream after closing or disposing it.");
            }
            return table.GetEnumerator();
        }

        /// <summary>
        /// Closes the reader that currently "owns" the .resx file.
        /// </summary>
        public void Close()
        {
            Dispose();
        }

        /// <summary>
        /// Close the stream and release all resources held.
        /// </summary>
        public void Dispose()
        {
            _table = null;
            _cultureInfo = null;
        }

        private string Fqtag(XElement xElement)
        {
            if (xElement.Parent != null)
            {
                return Fqtag(xElement.Parent) + @"/" + xElement.Name.LocalName;
            }
            return @"/" + xElement.Name.LocalName;
        }

        private static string QueryPath(int pid)
        {
            // The query returns at most one process for an id; a process that has exited yields no
            // rows and the method returns null.
            using (var mos = new ManagementObjectSearcher("Select ExecutablePath from Win32_Process Where ProcessID = " + pid))
            {
                using (var moc = mos.Get())
                {
                    foreach (ManagementObject mo in moc)
                    {
                        return (string)mo["ExecutablePath"];
                    }
                }
            }

            return null;
        }

#pragma warning disable 1591

        private void InitTable(CultureInfo cultureInfo)
        {
            // In design mode no resx table is loaded at all; the reader stays empty and only sets
            // up assembly resolution for the designer host.
            if (TranslationManager.Instance.IsInDesignMode || (bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(System.Windows.DependencyObject)).DefaultValue)
            {
                if (AppDomain.CurrentDomain.FriendlyName == "XDesProc.exe")
                {
                    // Rebuilt on each reader creation, so directories from a previous creation are
                    // dropped rather than duplicated.
                    _asmDirectories = new List<string>();
                    // If we're running within the Blend IDE we fetch all possible paths where
                    // the same version of Blend is installed.
                    using (var rk = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Expression\Blend", false))
                    {
                        if (rk != null)
                        {
                            // This value is a ';' separated list of installation folders,
                            // each of which is added as a possible assembly location.
                            var blendDirs = rk.GetValue("InstallationFolders") as string;
                            if (blendDirs != null)
                            {
                                foreach (var blendDir in blendDirs.Split(new[] { ';' }))
                                {
                                    _asmDirectories.Add(blendDir.Trim());
                                }
                            }
                        }
                    }
                    // Now we loop through all processes, find the running Design Tool Host,
                    // get the path of its executable and add its directory as well.
                    foreach (var proc in Process.GetProcesses())
                    {
                        try
                        {
                            // Processes can exit or deny access while being inspected; each one is
                            // wrapped so a single failure does not stop the scan.
                            if (proc.ProcessName.Contains("XDesProc"))
                            {
                                var processPath = QueryPath(proc.Id);

                                // A null path from QueryPath (the process has exited) adds nothing.
                                if (processPath != null) _asmDirectories.Add(Path.GetDirectoryName(processPath));
                            }
                        }
                        catch { }
                    }
                    // Subscribe to the AssemblyResolve event so assemblies can be loaded
                    // from the directories collected above.
                    AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
                    return;
                }
            }
            else
            {
                string resFile = string.Empty;
                // LCID 1033 uses the neutral file without a culture suffix; any other culture, for
                // example "de-DE", reads "Resources.de-DE.resx".
                if (cultureInfo.LCID == 1033)
                {
                    resFile = "Resources.resx";
                } 
                else
                {
                    resFile = String.Format("Resources.{0}.resx", cultureInfo.Name);
                }
                // A missing resource makes GetResourceStream return null, which the check below
                // reports.
                var stream = System.Windows.Application.GetResourceStream(new Uri(@"/MovieSaver4;component/Properties/" + resFile, UriKind.Relative))?.Stream;
                if (stream == null)
                {
                    throw new Exception(
                        String.Format("Could not find translation for culture '{0}'", _cultureInfo.Name));
                }

                var document = XDocument.Load(stream);

                // ToDictionary throws on a duplicate name in one file, and a data entry without a
                // value element throws on .Value.
                foreach (var item in document.Root.Elements("data").ToDictionary(data => data.Attribute("name").Value, data => data.Element("value").Value))
                {
                    _table.Add(item.Key, item.Value);
                }

                var stream2 = System.Windows.Application.GetResourceStream(new Uri(@"/Ralbevel.ApplicationAssembly;component/localization/" + resFile, UriKind.Relative))?.Stream;
                if (stream2 == null)
                {
                    throw new Exception(
                        String.Format("Could not find translation for culture '{0}'", _cultureInfo.Name));
                }

                // The second file is read after the first, so its entries replace those of the
                // application file for the same key.
                foreach (var item in XDocument.Load(stream2).Root.Elements("data").ToDictionary(data => data.Attribute("name").Value, data => data.Element("value").Value))
                {
                    if (_table.ContainsKey(item.Key))
                    {
                        _table[item.Key] = item.Value;
                    }
                    else
                    {
                        _table.Add(item.Key, item.Value);
                    }
                }
                
            }
        }

        private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs e)
        {
            Assembly asm = null;
            // A full assembly name splits as "Name, Version=x, Culture=y, ...", so fewer than
            // three parts means no version to look up.
            string[] names = e.Name.Split(new char[] { ',' });
            if (names.Length < 3)
            {
                return null;
            }
            string name = names[0];
            // Only satellite ".resources" assemblies are resolved here, and never this assembly's
            // own, which would otherwise be handled by this same lookup again.
            if (!name.EndsWith(".resources"))
            {
                return null;
            }
            var currentAsmName = Assembly.GetExecutingAssembly().GetName().Name;
            if (name == currentAsmName + ".resources")
            {
                return null;
            }
            Assembly[] appDomainAsms = AppDomain.CurrentDomain.GetAssemblies();
            // An already loaded assembly with the exact full name is reused, so the same satellite
            // is not loaded twice.
            for (var i = appDomainAsms.Length - 1; i >= 0; i--)
            {
                Assembly a = appDomainAsms[i];
                if (a.FullName == e.Name)
                {
                    return a;
                }
            }
            string[] versionParts = names[2].Split(new char[] { '=' });
            if (versionParts.Length < 2)
            {
                return null;
            }
            string version = versionParts[1];
            string fn = name + ".dll";
            string asmFullName = null;
            DateTime lastModified = DateTime.MinValue;
            // Looks for <dir>\<version>\<name>.dll in every collected directory and keeps the most
            // recently written copy.
            foreach (var dir in _asmDirectories)
            {
                var asmFileFullName = Path.Combine(Path.Combine(dir, version), fn);
                if (File.Exists(asmFileFullName) && File.GetLastWriteTime(asmFileFullName) > lastModified)
                {
                    asmFullName = asmFileFullName;
                    lastModified = File.GetLastWriteTime(asmFileFullName);
                }
            }
            if (asmFullName != null)
            {
                // Loading from bytes leaves the file unlocked on disk, but the assembly has no
                // load location.
                asm = Assembly.Load(File.ReadAllBytes(asmFullName));
            }
            return asm;
        }
#pragma warning restore 1591
    }
}
