using System;

namespace Ralbevel.ApplicationUtils
{
    /// <summary>
    /// Licence model named by AssemblyEMRegSysVersionAttribute. The unknown model stays first
    /// (value 0), so a default value never selects a model that skips the check.
    /// </summary>
    public enum EMREGSYSMODEL
    {
        EMRegSysModelUnkown = 0,
        EMRegSysModelNONE,
        EMRegSysModelSerialWithDuration,
        EMRegSysModelVersion4,
        EMRegSysModelVersion45
    }

    public enum SOLTEVANVERSION
    {
        SolteVanNotUsed = 0,
        SolteVanVersion1
    }

    [Flags]
    public enum Options
    {
        HideMessages = 1,
        HideCompanyLogoInDialogHeader = 2
    }

    public enum USE_FEATURES
    {
        USE_PRODUCTID_FOR_SETTINGS,
        USE_PRODUCTCODE_FOR_SETTINGS
    }
}

namespace Ralbevel.Exceptions
{
    /// <summary>What the program offers the user when a component is missing.</summary>
    public enum ActionType
    {
        OfferRepairAndOrUpdateFromBugreport
    }
}
