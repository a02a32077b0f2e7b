using System.Collections.Generic;

namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    /// <summary>
    /// Interface for visiting line wrapper
    /// </summary>
    public interface ILineWrapper
    {
        /// <summary>
        /// Set or get list of differnces per line
        /// </summary>
        List<IDifference> Differences { get; set; }
        /// <summary>
        /// Set or get line index in text area
        /// </summary>
        int Index { get; set; }
        /// <summary>
        /// Check null line flag
        /// </summary>
        bool IsNullLine { get; }
        /// <summary>
        /// Set or get RAW collection index of line as it is stored in RAW input
        /// </summary>
        int RawIndex { get; set; }
        /// <summary>
        /// Set or get text of line
        /// </summary>
        string Text { get; set; }
        /// <summary>
        /// Add valid difference in a line
        /// </summary>
        /// <param name="diff">Difference instance</param>
        void AddValidDifference(IDifference diff);
    } // ILineWrapper
} // SelsaRen.Common.MergeDiff.DifferenceReader
