/*
 * Registry-key extension methods copy a key's whole tree, move a tree, and delete it. They find a
 * key's parent by splitting the key's full name into a hive and a path, then reopening that path
 * from the hive root in the key's own view. Move is copy followed by delete, and delete goes
 * through that reopened parent.
 */
using Microsoft.Win32;
using System.Linq;

namespace Ralbevel.ApplicationUtils
{
    public static class EMRegistry
    {
        public static void CopyTo(this RegistryKey src, RegistryKey dst)
        {
            foreach (string value in src.GetValueNames())
                dst.SetValue(value, src.GetValue(value), src.GetValueKind(value));

            // Recurses depth-first; CreateSubKey opens an existing destination subkey or creates
            // it, and values present only in the destination are left untouched.
            foreach (string subKey in src.GetSubKeyNames())
                using (RegistryKey subSrcKey = src.OpenSubKey(subKey))
                {
                    using (RegistryKey subDstKey = dst.CreateSubKey(subKey))
                        subSrcKey.CopyTo(subDstKey);
                }
        }

        public static void MoveTo(this RegistryKey src, RegistryKey dst)
        {
            src.CopyTo(dst);
            // Deletion runs only after the copy returns, so an exception while copying leaves the
            // source in place.
            src.Delete();
        }

        public static void Delete(this RegistryKey key)
        {
            using (RegistryKey parent = key.GetParent(true))
            {
                // The last segment of the full name is the child name the parent must remove.
                string keyname = key.Name.Split('\\').Last();
                parent.DeleteSubKeyTree(keyname);
            }
        }

        public static RegistryKey GetParent(this RegistryKey key)
        {
            return key.GetParent(false);
        }

        public static RegistryKey GetParent(this RegistryKey key, bool writable)
        {
            string[] keys = key.Name.Split('\\');
            string head = keys.First();
            // Drops the hive and the final segment: "HKEY_CURRENT_USER\Software\A\B" gives head
            // "HKEY_CURRENT_USER" and tail "Software\A".
            string tail = string.Join(@"\", keys.Skip(1).Reverse().Skip(1).Reverse());
            using (RegistryKey root = RegistryKey.OpenBaseKey(HkeyFromString(head), key.View))
                return root.OpenSubKey(tail, writable);
        }

        /// <summary>
        /// Compares case-insensitively; any other prefix throws NotImplementedException carrying
        /// the prefix.
        /// </summary>
        private static RegistryHive HkeyFromString(string hive)
        {
            if (hive.Equals("HKEY_CLASSES_ROOT", System.StringComparison.OrdinalIgnoreCase))
                return RegistryHive.ClassesRoot;
            else if (hive.Equals("HKEY_CURRENT_USER", System.StringComparison.OrdinalIgnoreCase))
                return RegistryHive.CurrentUser;
            else if (hive.Equals("HKEY_LOCAL_MACHINE", System.StringComparison.OrdinalIgnoreCase))
                return RegistryHive.LocalMachine;
            else if (hive.Equals("HKEY_USERS", System.StringComparison.OrdinalIgnoreCase))
                return RegistryHive.Users;
            else if (hive.Equals("HKEY_PERFORMANCE_DATA", System.StringComparison.OrdinalIgnoreCase))
                return RegistryHive.PerformanceData;
            else if (hive.Equals("HKEY_CURRENT_CONFIG", System.StringComparison.OrdinalIgnoreCase))
                return RegistryHive.CurrentConfig;
            else if (hive.Equals("HKEY_DYN_DATA", System.StringComparison.OrdinalIgnoreCase))
                return RegistryHive.DynData;
            else
                throw new System.NotImplementedException(hive);
        }
    }
}
