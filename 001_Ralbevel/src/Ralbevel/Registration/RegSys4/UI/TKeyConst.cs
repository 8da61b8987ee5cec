/*
 * Collects the translation keys for the about and licence texts. All but MSG_NO_EMREGSYS4_KEY
 * point to IDS_DLG_T0 resource identifiers, so the constant names differ from the keys actually
 * looked up.
 */
namespace Ralbevel.Registration.RegSys4.UI
{
    /// <summary>Translation keys of the about and licence texts.</summary>
    public static class TKeyConst
    {
        public const string MSG_NO_EMREGSYS4_KEY = "MSG_NO_EMREGSYS4_KEY";
        public const string TEXT_SUBSCRIPTION = "IDS_DLG_T0_REGISTRATION_SUBSCRIPTION";
        public const string TXT_ABOUT_INFORMATIONS = "IDS_DLG_T0_COPYRIGHT_INFORMATION";
        public const string TXT_DEMO = "IDS_DLG_T0_REGISTRATION_DEMOLICENSE";
        public const string TXT_FULL = "IDS_DLG_T0_REGISTRATION_FULLVERSION";
        public const string TXT_HEADERINFORMATION_ABOUT = "IDS_DLG_T0_INFO";
        public const string TXT_NEVER_EXPIRES = "IDS_DLG_T0_LICENSE_VALID_UNLIMITED_TIME";
        public const string TXT_UNREGISTERED = "IDS_DLG_T0_REGISTRATION_NOT_REGISTERED";
    }
}
