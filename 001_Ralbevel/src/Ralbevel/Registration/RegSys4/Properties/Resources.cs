namespace Ralbevel.Registration.RegSys4.Properties
{
    /// <summary>Resource strings of the RegSys4 wrapper.</summary>
    internal static class Resources
    {
        /// <summary>File name of the cached driver-update data in the common application data folder.</summary>
        internal static string DriversUpdateData { get { return "DriversUpdateData.xml"; } }
    }
}
