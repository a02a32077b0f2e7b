using System;
using System.Collections.Generic;

using SelsaRen.Common.MergeDiff.Algorithm;
using SelsaRen.Common.MergeDiff.Utils;


namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    /// <summary>
    /// IDifferenceInputOutput interface, contains common fields and properties for IDifferenceReader,
    /// ITwoWayDifferenceReader and IThreeWayDifferenceReader
    /// </summary>
    public interface IDifferenceInputOutput : IDisposable
    {
        #region Fields
        /// <summary>
        /// Difference between two input texts
        /// </summary>
        List<Diff> Differences { get; set; }
        /// <summary>
        /// Left input text line list
        /// </summary>
        IList<ILineWrapper> LeftLineList { get; set; }
        /// <summary>
        /// Merged difference output blocks
        /// </summary>
        ObservableList<IMergeBlock> MergedBlocks { get; set; }
        /// <summary>
        /// RAW left input lines collection.
        /// </summary>
        string[] RawLeftLines { get; set; }
        /// <summary>
        /// Count of lines for left RAW (not including empty ones for visual purposes) strings
        /// </summary>
        int RawLeftLinesCount { get; }
        /// <summary>
        /// RAW right input lines collection.
        /// </summary>
        string[] RawRightLines { get; set; }
        /// <summary>
        /// Count of lines for right RAW (not including empty ones for visual purposes) strings
        /// </summary>
        int RawRightLinesCount { get; }
        /// <summary>
        /// Right input text line list
        /// </summary>
        IList<ILineWrapper> RightLineList { get; set; }
        /// <summary>
        /// Left input text
        /// </summary>
        string Text1 { get; set; }
        /// <summary>
        ///  Length of Text1 EVEN if it is null.
        /// </summary>
        int Text1Length { get; }
        /// <summary>
        /// Right input text
        /// </summary>
        string Text2 { get; set; }
        /// <summary>
        ///  Length of Text2 EVEN if it is null.
        /// </summary>
        int Text2Length { get; }
        #endregion  // Fields
    } // IDifferenceInputOutput
} // SelsaRen.Common.MergeDiff.DifferenceReader
