using System;
using System.Security.Cryptography;
using System.Text;

namespace Ralbevel.Common
{
    /// <summary>File, registry and trace names shared by the framework.</summary>
    public static class Constants
    {
        /// <summary>Setup version file beside the program (Version, SetupVersion, SetupUpgradeCode).</summary>
        public const string FILE_NAME_SETUP_VERSION_XML = "SetupVersion.xml";
        public const string REGISTRY_SECTION_TRACE = "Trace";
        public const string SECTION_NAME_REGISTRY = "Registry";
        public const string VALUE_APP_SETTINGS_HELPFILE = "HelpFile";
    }

    public static class HELPER
    {
        /// <summary>AppDomain name of the driver host, which runs without the model attribute.</summary>
        public const string DRIVER = "Driver.exe";
    }

    /// <summary>Text encryption with a passphrase: TripleDES keyed by the MD5 hash of the passphrase, Base64 text.</summary>
    public static class Encryption
    {
        public static string DecryptString(string message, string passphrase)
        {
            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            using (TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider())
            {
                des.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(passphrase));
                des.Mode = CipherMode.ECB;
                des.Padding = PaddingMode.PKCS7;
                byte[] data = Convert.FromBase64String(message);
                return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}
