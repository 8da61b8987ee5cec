/*
 * Holds the translation keys that the registration and licence screens pass to
 * TranslationManager.Instance.GetString. EMInfoDialog, for example, reads BtnClose for its button
 * caption. It also falls back to FormUpdateAgentServerNotAccessible when the video-sites check or
 * the upgrade lookup gives no text. The keys come in two styles: some equal the constant's own
 * name, others are resource identifiers starting with IDS_. So the constant name alone does not
 * tell which text is looked up.
 */
namespace Ralbevel.ApplicationAssembly
{
    public sealed partial class EMApplicationAssembly
    {
        /// <summary>Translation keys of the registration texts (looked up through TranslationManager).</summary>
        public static class ML
        {
            public const string AddonActivation = "AddonActivation";
            /// <summary>
            /// Caption of the single close button of every EMInfoDialog.
            /// </summary>
            public const string BtnClose = "IDS_BTN_T0_CLOSE";
            public const string BtnContinue = "IDS_BTN_T0_CONTINUE";
            public const string FormCompanyServerNotAccessible = "FormCompanyServerNotAccessible";
            public const string FormFreeLicense = "FormFreeLicense";
            public const string FormIntroduction = "FormIntroduction";
            public const string FormLicenseOverview = "FormLicenseOverview";
            public const string FormMaintenanceFullLicense = "FormMaintenanceFullLicense";
            public const string FormPreactivated = "FormPreactivated";
            public const string FormRegistrationAddonLicense = "FormRegistrationAddonLicense";
            public const string FormRegistrationCommercialLicense = "FormRegistrationCommercialLicense";
            public const string FormRegistrationDemoLicense = "FormRegistrationDemoLicense";
            /// <summary>
            /// These registration error keys map to IDS_ message and dialog identifiers rather than
            /// to their own names, so renaming a constant leaves the looked-up text unchanged,
            /// while changing a value points it at another resource.
            /// </summary>
            public const string FormRegistrationErrorDemoKeyAlreadyRegistered = "IDS_MSG_T0_ALREADY_DEMO";
            public const string FormRegistrationErrorEmailAddress = "IDS_DLG_T0_REGISTRATION_EMAIL_INVALID";
            public const string FormRegistrationErrorMaximumRegistrationsExceeded = "IDS_MSG_T0_MAX_REGISTRATIONS_EXCEEDED";
            public const string FormRegistrationErrorMissingConnection = "IDS_MSG_T0_REGISTER_NO_INTERNET";
            public const string FormRegistrationErrorSerialFormat = "IDS_MSG_T0_INVALIDKEY";
            public const string FormRegistrationErrorSerialInUse = "FormRegistrationErrorSerialInUse";
            public const string FormStatusDemoMode = "FormStatusDemoMode";
            public const string FormStatusGenericEvaluationMode = "FormStatusGenericEvaluationMode";
            public const string FormStatusMaintenance = "FormStatusMaintenance";
            /// <summary>
            /// A separate key from FormStatusMaintenance, not a suffix added at lookup time, so
            /// both must exist in the translations.
            /// </summary>
            public const string FormStatusMaintenance_Unlimited = "FormStatusMaintenance_Unlimited";
            public const string FormUndefined = "FormUndefined";
            /// <summary>
            /// Fallback text in EMVideoSitesDialog when VersionCheck returns false, and in
            /// EMUpgradeDialog when RegSys4 throws a RegSys4Exception.
            /// </summary>
            public const string FormUpdateAgentServerNotAccessible = "FormUpdateAgentServerNotAccessible";
            public const string FormVolumeLicenseEmailAlreadyAssigned = "FormVolumeLicenseEmailAlreadyAssigned";
            public const string ServerErrorNews = "ServerErrorNews";
        }
    }
}
