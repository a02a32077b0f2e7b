using System.Collections.Generic;

using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;


namespace SelsaRen.Common.MergeDiff.DifferenceReader
{

    /// <summary>
    /// Interface for visiting merge block
    /// </summary>
    public interface IMergeBlock
    {
        /// <summary>
        /// Set or get collection of merged lines in a block
        /// </summary>
        List<IMergedLineWrapper> Lines { get; set; }
        /// <summary>
        /// Set or get panel side contained in a block (left, right or output)
        /// </summary>
        PanelSides PanelSide { get; set; }
    } // IMergeBlock
} // SelsaRen.Common.MergeDiff.DifferenceReader
