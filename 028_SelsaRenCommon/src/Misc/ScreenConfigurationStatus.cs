using System;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI;

namespace SelsaRen.Common.Misc
{
    #region Enum: "ScreenConfigurationStatus"
    /// <summary>
    /// Specifies the current monitor (screen) configuration status.
    /// </summary>
    internal enum ScreenConfigurationStatus
    {
        /// <summary>Screen configuration was changed.</summary>
        Changed = 1,

        /// <summary>Screen configuration was not changed.</summary>
        Unchanged = 0,

        /// <summary>Screen configuration status is unknown.</summary>
        Unknown = -1
    };
    #endregion //Enum: "ScreenConfigurationStatus"
}
