using System;

namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    /// <summary>
    /// Interface for defining space handler. It contains method for revonstructing spaces
    /// in a text and clearing differences on a space character in a line
    /// </summary>
    public interface ISpaceHandler : IDisposable
    {
        /// <summary>
        /// Clear differences for space characters
        /// </summary>
        void ClearDifferencesForSpaces();

        /// <summary>
        /// Revonstruct spaces which are removed from lines in a text
        /// </summary>
        void ReconstructSpaces();
    } // ISpaceHandler
} // SelsaRen.Common.MergeDiff.DifferenceReader
