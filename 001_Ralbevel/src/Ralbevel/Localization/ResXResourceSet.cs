using System;
using System.Collections;
using System.Globalization;
using System.Resources;

namespace Ralbevel.Localization
{
    /// <summary>
    /// An Xml file-based (.resx file format) resource set implementing the methods defined in the base class.
    /// </summary>
    public class ResXResourceSet : ResourceSet
    {
        private Hashtable _caseInsensitiveTable;

        /// <summary>
        /// Reads the texts of the culture through ResXResourceReader.
        /// </summary>
        public ResXResourceSet(CultureInfo culture)
            : base(new ResXResourceReader(culture))
        {
        }

        /// <summary>
        /// Returns the type of the preferred <see cref="IResourceReader"/>
        /// implementation to load resource sets with.
        /// </summary>
        /// <returns>
        /// The System.Type in the System.Resources Namespace.
        /// </returns>
        public override Type GetDefaultReader()
        {
            return typeof(ResXResourceReader);
        }

        ///<summary>
        /// Searches for a resource object with a given name
        ///</summary>
        ///
        ///<returns>
        /// The value of the resource, if name was found; otherwise, null.
        ///</returns>
        ///
        ///<exception cref="T:System.ArgumentNullException">
        /// name is null
        ///</exception>
        ///<exception cref="T:System.InvalidOperationException">
        /// The ResourceSet is closed.
        ///</exception>
        public override string GetString(string name)
        {           
            // A missing name gives null, and a null cast to string stays null without throwing.
            var val = GetObjectInternal(name);
            try
            {
                return (string)val;
            }
            catch (InvalidCastException)
            {
                throw new InvalidOperationException("Finding a non-string for a string resource is invalid.");
            }
        }

        ///<summary>
        /// This method can perform a case insensitive search for the resource if necessary.
        /// It will first search for an exact match, and if it can't find one, it will search
        /// for a case insensitive match.
        ///</summary>
        ///<param name="name">Name of the resource to search for.</param>
        ///<param name="ignoreCase">case-insensitive search.</param>
        ///<returns>Resource value, or else null.</returns>
        public override string GetString(string name, bool ignoreCase)
        {
            // Ask for case sensitive first
            var val = GetObjectInternal(name);
            string s;
            try
            {
                s = (string)val;
            }
            catch (InvalidCastException)
            {
                throw new InvalidOperationException("Finding a non-string for a string resource is invalid.");
            }

            // An exact-case hit is returned as is; the case-insensitive table is only built when
            // the exact lookup misses and ignoreCase is true.
            if (s != null || !ignoreCase)
            {
                return s;
            }

            // case-insensitive search
            val = GetCaseInsensitiveObjectInternal(name);
            try
            {
                return (string)val;
            }
            catch (InvalidCastException)
            {
                throw new InvalidOperationException("Finding a non-string for a string resource is invalid.");
            }
        }

        private object GetObjectInternal(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            var table = Table;
            if (table == null)
            {
                throw new ObjectDisposedException(null, "Cannot read the stream after closing or disposing it.");
            }
            return table[name];
        }

        private object GetCaseInsensitiveObjectInternal(string name)
        {
            var table = Table;
            if (table == null)
            {
                throw new ObjectDisposedException(null, "Cannot read the stream after closing or disposing it.");
            }
            // Lazily build a case insensitive hashtable.  No need for thread
            // safety - we're returning a consistent value once built.
            var ht = _caseInsensitiveTable;
            if (ht == null)
            {
                // The exact-case table can hold keys differing only in case; Add throws on such a
                // pair once they compare equal here.
                ht = new Hashtable(StringComparer.OrdinalIgnoreCase);
                var enumerator = table.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ht.Add(enumerator.Key, enumerator.Value);
                }
                // Built once and never refreshed, so entries added to Table later are not seen by
                // case-insensitive lookups.
                _caseInsensitiveTable = ht;
            }
            return ht[name];
        }
    }
}
