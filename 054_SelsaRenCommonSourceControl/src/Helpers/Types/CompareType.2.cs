#region

using System;

#endregion

namespace SelsaRen.Common.SourceControl.Helpers.Types
{
    /// <summary>
    /// Type of compare used when comparing strings
    /// </summary>
    public enum CompareType
    {
        /// <summary>
        /// Compare for equalnes
        /// </summary>
        Equal,

        /// <summary>
        /// Compare if it's starting with
        /// </summary>
        StartWith,

        /// <summary>
        /// Compare is it's starting with and doesn't match exactly
        /// </summary>
        StartWithNotEqual,

        /// <summary>
        /// Compare if it's starting with and is not case sensitive
        /// </summary>
        StartingWith,

        /// <summary>
        /// Compare is it's starting with and it isn't equal, not case sensitive
        /// </summary>
        StartingWithNotEqual
    }
}
