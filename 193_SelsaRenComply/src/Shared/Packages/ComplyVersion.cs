using System;
using System.IO.Compression;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Shared.Packages
{
    /// <summary>
    /// Versions of the exported packages.
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public enum ComplyVersion : long
    {
        /// <summary>
        /// Version of exporting package as DateTime number of such release
        /// </summary>
        /// <remarks>
        /// Version is of format YYYYMMDD (with leading 0-es if any), to support power-user can easily orient
        /// to the date of the release
        /// 
        /// Value of 20120104 corresponds to 2012-01-04 23:59:59.000, that is DateTime
        /// new DateTime(2012, 1, 4, 23, 59, 59).ToString("yyyyMMdd")
        /// </remarks>
        V4 = 20121123,
        /// <summary>
        /// Current version used by the implementation
        /// </summary>
        CurrentVersion = V4,
    };
}
