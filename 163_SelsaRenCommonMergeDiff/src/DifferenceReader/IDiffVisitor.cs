namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    /// <summary>
    /// Interface for visiting a difference block
    /// </summary>
    public interface IDiffVisitor
    {
        /// <summary>
        /// Get current diff block
        /// </summary>
        /// <param name="currentLine">Current line index</param>
        DiffSection GetCurrentDiffBlock(int currentLine);
        /// <summary>
        /// Get next diff block
        /// </summary>
        /// <param name="currentLine">Current line index</param>
        DiffSection GetNextDiffBlock(int currentLine);
        /// <summary>
        /// Get previous diff block
        /// </summary>
        /// <param name="currentLine">Current line index</param>
        DiffSection GetPrevDiffBlock(int currentLine);
    } // IDiffVisitor
} // SelsaRen.Common.MergeDiff.DifferenceReader
