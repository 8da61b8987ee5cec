using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace Ralbevel.Localization
{
    /// <summary>
    /// An implementation of the abstract <see cref="System.Resources.ResourceManager"/>
    /// for working with .resx files containing multiple resource cultures. Additionally
    /// implements the <see cref="System.IDisposable"/> interface.
    /// </summary>
    public sealed class ResXResourceManager : ResourceManager, IDisposable
    {
        private static readonly object SyncObject = new object();
        private Hashtable _resourceSets;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResXResourceManager" /> class.
        /// </summary>
        /// <param name="baseName">Part of the base name for the resources in this manager.</param>
        /// <param name="assembly">The main assembly for the resources (in this sample: the .resx files).</param>
        /// <param name="usingResourceSet">Name of the used <see cref="ResourceSet" />.</param>
        public ResXResourceManager(string baseName, Assembly assembly, Type usingResourceSet)
            : base(baseName, assembly, usingResourceSet)
        {
            _resourceSets = new Hashtable();
        }

        /// <summary>
        /// Returns the culture-specific <see cref="ResXResourceSet"/> type.
        /// </summary>
        /// <param name="culture">The culture-specific object required.</param>
        /// <param name="createIfNotExists">true if the resource set should be created if it does not exist; otherwise, false.</param>
        /// <param name="tryParents">true if this manager should use resource fallback to load an appropriate resource set; otherwise, false.</param>
        /// <returns>The specified <see cref="ResourceSet"/> for the culture.</returns>
        protected override ResourceSet InternalGetResourceSet(CultureInfo culture, bool createIfNotExists, bool tryParents)
        {
            if (culture == null)
            {
                throw new ArgumentNullException(nameof(culture));
            }

            // The invariant culture (empty name) is replaced by the thread's UI culture before the
            // lookup.
            if (string.IsNullOrEmpty(culture.Name))
            {
                culture = Thread.CurrentThread.CurrentUICulture;
            }

            lock (SyncObject)
            {
                // Only names of five or more characters such as "de-DE" create a set; neutral
                // cultures like "de" never load a file of their own.
                if (culture.Name.Length >= 5 && !_resourceSets.Contains(culture.Name) && createIfNotExists)
                {
                    _resourceSets.Add(culture.Name, new ResXResourceSet(culture));
                }
                else if (culture.Name.Length < 5 && _resourceSets.Count > 0)
                {
                    // A short name gets the first loaded set.
                    return _resourceSets.Values.Cast<ResourceSet>().First();
                }

                return _resourceSets[culture.Name] as ResourceSet;
            }
        }

        ///<summary>
        /// Get the value of this resource as a string (for the CurrentUICulture).
        ///</summary>
        ///<param name="name">Name of the resource to retrieve.</param>
        ///<returns>
        ///The value of the resource localized for the caller's
        ///current UI culture, or null if the resource cannot be found.
        ///</returns>
#pragma warning disable SA1001 // Commas must be spaced correctly
        public override string GetString(string name)
#pragma warning restore SA1001 // Commas must be spaced correctly
        {
            return base.GetString(name);
        }

        ///<summary>
        /// Basic method to get a string from the localized resource file.
        /// If not found, then fallback is used.
        ///</summary>
        ///
        ///<param name="name">Name of the resource to retrieve.</param>
        ///<param name="culture">The culture object to look for.</param>
        ///
        ///<returns>
        /// The value of the resource localized for the specified culture,
        /// or null if the resource cannot be found.
        ///</returns>
        ///
        ///<exception cref="ArgumentNullException">name is null</exception>
#pragma warning disable SA1001 // Commas must be spaced correctly
        public override string GetString(string name, CultureInfo culture)
#pragma warning restore SA1001 // Commas must be spaced correctly
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (culture == null)
            {
                culture = CultureInfo.CurrentUICulture;
            }

            var rs = InternalGetResourceSet(culture, true, true);
            string s;
            if (rs != null)
            {
                s = rs.GetString(name);
                if (s != null)
                {
                    return s;
                }
            }

            // This is the fallback, since the resource is not
            // in the requested culture.

            ResourceSet lastResourceSet = null;
            // LCID 1033 is treated as the end of the fallback chain as well as the invariant
            // culture, since its texts live in the neutral file.
            var invariantCulture = new CultureInfo(1033);
            while (!culture.Equals(CultureInfo.InvariantCulture) && !culture.Equals(invariantCulture))
            {
                // Walks to the parent, for example "de-DE" to "de" to invariant; a neutral parent
                // gets the first loaded set.
                culture = culture.Parent;
                rs = InternalGetResourceSet(culture, true, true);
                if (rs == null)
                {
                    break;
                }

                // Skips a set already searched so the same table is not read twice in a row.
                if (rs == lastResourceSet)
                {
                    continue;
                }
                s = rs.GetString(name, false);
                if (s != null)
                {
                    return s;
                }

                lastResourceSet = rs;
            }

            return null;
        }

        /// <summary>
        /// Create Dispose method.
        /// </summary>
        public void Dispose()
        {
            ReleaseAllResources();
            foreach (ResourceSet set in _resourceSets.Values) set.Close();
            _resourceSets.Clear();
            // Resource sets are released right here, so the finalizer adds nothing.
            GC.SuppressFinalize(this);
        }
    }
}
