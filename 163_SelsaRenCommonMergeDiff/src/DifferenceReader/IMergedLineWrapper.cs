using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;

namespace SelsaRen.Common.MergeDiff.DifferenceReader
{

    /// <summary>
    /// Interface for visiting merged line wrapper
    /// </summary>
    public interface IMergedLineWrapper : ILineWrapper
    {
        /// <summary>
        /// Get diference level
        /// </summary>
        DiffLevels DiffLevel { get; }
        /// <summary>
        /// Check equal line flag
        /// </summary>
        bool IsEqualLine { get; }
        /// <summary>
        /// Get left merged line
        /// </summary>
        ILineWrapper LeftLine { get; }
        /// <summary>
        /// Set or get panels side
        /// </summary>
        PanelSides PanelSide { get; set; }
        /// <summary>
        /// Get right merged line
        /// </summary>
        ILineWrapper RightLine { get; }
        /// <summary>
        /// Get changed user line
        /// </summary>
        ILineWrapper UserLine { get; }
    } // IMergedLineWrapper
} // SelsaRen.Common.MergeDiff.DifferenceReader
