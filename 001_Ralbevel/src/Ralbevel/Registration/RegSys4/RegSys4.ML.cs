/*
 * Holds the registration wrapper's one translation key, whose value is the IDS_DLG_T0_UPGRADE
 * resource identifier rather than its constant name.
 */
namespace Ralbevel.Registration.RegSys4
{
    public sealed partial class RegSys4
    {
        /// <summary>Translation keys of the registration wrapper.</summary>
        public static class ML
        {
            public const string S_FRM_USERREGISTRATIONHEADING_UPGRADEFREEDEMOTOCOMMERCIALLICENSE = "IDS_DLG_T0_UPGRADE";
        }
    }
}
