/*
 * Holds the element names of the old registration model's update document as internal constants,
 * so code in this assembly shares one spelling of each.
 */
namespace Ralbevel.Registration.RegSys
{
    /// <summary>Element names of the old model's update document.</summary>
    internal static class Strings
    {
        internal const string cProductUpdate = "ProductUpdate";
        internal const string cFileName = "FileName";
        internal const string cLocalFilePath = "LocalFilePath";
        internal const string cServerFilePath = "ServerFilePath";
        internal const string cFileSizeWithUnit = "FileSizeWithUnit";
    }
}
