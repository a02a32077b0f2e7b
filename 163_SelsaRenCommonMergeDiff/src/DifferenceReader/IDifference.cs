namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    /// <summary>
    /// Interface for visiting a difference
    /// </summary>
    public interface IDifference
    {
        /// <summary>
        /// Set or get Difference type
        /// </summary>
        DifferenceType DiffType { get; set; }
        /// <summary>
        /// Set or get difference instance length 
        /// </summary>
        int Length { get; set; }
        /// <summary>
        /// Set or get difference instance start position in a line
        /// </summary>
        int StartPosition { get; set; }
    } // IDifference
} // SelsaRen.Common.MergeDiff.DifferenceReader
