namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    /// <summary>
    /// Difference type
    /// </summary>
    public enum DifferenceType
    {
        /// <summary>
        /// Not initialized type
        /// </summary>
        UNKNOWN,
        /// <summary>
        /// Line is equal
        /// </summary>
        EQUAL,
        /// <summary>
        /// Line is added
        /// </summary>
        ADDED,
        /// <summary>
        /// Line is deleted
        /// </summary>
        DELETED,
        /// <summary>
        /// Line is modified
        /// </summary>
        MODIFIED,
        /// <summary>
        /// Line is concflicted
        /// </summary>
        CONFLICT
    } // DifferenceType
} // SelsaRen.Common.MergeDiff.DifferenceReader
