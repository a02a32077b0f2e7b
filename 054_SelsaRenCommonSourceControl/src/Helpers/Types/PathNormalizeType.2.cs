#region

using System;

#endregion

namespace SelsaRen.Common.SourceControl.Helpers.Types
{
    /// <summary>
    /// Normalization operation flags
    /// </summary>
    [Flags]
    public enum PathNormalizeType
    {
        /// <summary>
        /// Replace delimiters with local PC delimiter
        /// </summary>
        LocalDelimiter = 1 << 0,

        /// <summary>
        /// Replace delimiters with source control delimiter
        /// </summary>
        RemoteDelimiter = 1 << 1,

        /// <summary>
        /// Replace double local PC delimiters
        /// </summary>
        DoubleLocalDelimiter = 1 << 2,

        /// <summary>
        /// Replace double source control delimiters
        /// </summary>
        DoubleRemoteDelimiter = 1 << 3,

        /// <summary>
        /// Convert path to lower case
        /// </summary>
        LowerCase = 1 << 4,

        /// <summary>
        /// Convert part to upper case
        /// </summary>
        UpperCase = 1 << 5,

        /// <summary>
        /// Trim left delimiters
        /// </summary>
        LeftTrim = 1 << 6,

        /// <summary>
        /// Trim right delimiters
        /// </summary>
        RightTrim = 1 << 7,

        /// <summary>
        /// Trim both sides delimeters
        /// </summary>
        AllTrim = 1 << 8,

        /// <summary>
        /// Clean and trim local delimiters
        /// </summary>
        LocalDelimiterClean = 1 << 9
    }
}
