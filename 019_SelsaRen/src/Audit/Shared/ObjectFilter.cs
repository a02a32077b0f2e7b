using System;

namespace SelsaRen.Audit.Shared
{
    /// <summary>
    /// Filter options to filter objects from trace.
    /// </summary>
    [Serializable]
    public enum ObjectFilter
    {
        /// <summary>
        /// All objects should be traced.
        /// </summary>
        AllObjects = 0,
        /// <summary>
        /// Only non-system objects should be traced.
        /// </summary>
        AllExceptSystemObjects,
        /// <summary>
        /// User filtering is used.
        /// </summary>
        Custom
    }

    /// <summary>
    /// Filter options
    /// </summary>
    [Serializable]
    public enum ObjectFilterOptions
    {
        /// <summary>
        /// All objects
        /// </summary>
        AllObjects = 0,
        /// <summary>
        /// Only non-system objects
        /// </summary>
        AllExceptSystemObjects,
        /// <summary>
        /// Filter mode: include
        /// </summary>
        Include,
        /// <summary>
        /// Filter mode: exclude
        /// </summary>
        Exclude
    }
}
