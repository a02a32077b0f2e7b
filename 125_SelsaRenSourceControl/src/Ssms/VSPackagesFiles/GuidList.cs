// The package's command-set GUID, named by the menu commands and the DTE command lookup.
using System;

namespace SelsaRen.SourceControl.Ssms.VSPackagesFiles
{
    /// <summary>
    /// The package's command set (its .vsct is not in the sources; the GUID is the one the package looks its DTE
    /// commands up by)
    /// </summary>
    static class GuidList
    {
        public const string guidSelsaRen_SourceControl_Ssms2016_VSPackageCmdSetString = "C3EAEEC2-9123-4B22-A894-A3266C6B30B9";

        public static readonly Guid guidSelsaRen_SourceControl_Ssms2016_VSPackageCmdSet = new Guid(guidSelsaRen_SourceControl_Ssms2016_VSPackageCmdSetString);
    }
}
