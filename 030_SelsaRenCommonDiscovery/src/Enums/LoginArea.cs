using System;

namespace SelsaRen.Common.Discovery.Enums
{
    /// <summary>
    /// Services a login is used for
    /// </summary>
    [Flags]
    public enum LoginArea
    {
        SQL = 1,
        SSIS = 2,
        SSAS = 4,
        SSRS = 8,
        WMI = 16,
        SCM = 32,
        ALL = 65535
    }
}
