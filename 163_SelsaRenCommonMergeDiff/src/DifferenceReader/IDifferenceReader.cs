using System;

using SelsaRen.Common.MergeDiff.Algorithm;


namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    /// <summary>
    /// IDifferenceReader interface, contains common fields and properties for ITwoWayDifferenceReader and IThreeWayDifferenceReader
    /// </summary>
    public interface IDifferenceReader : IWorkEvents, IDisposable
    {
        #region Fields
        /// <summary>
        /// INterface containing I/O of DifferenceReader
        /// </summary>
        IDifferenceInputOutput DiffIO { get; set; }
        /// <summary>
        /// Diff match and patch class instance
        /// </summary>
        DiffMatchPatch Dmp { get; set; }
        /// <summary>
        /// Space handler instance
        /// </summary>
        ISpaceHandler SpaceHandler { get; set; }
        /// <summary>
        /// Matches property via all available properties.
        /// </summary>
        /// <param name="useLineHighlighting">specify if new RED/GREEN logic should be applied.</param>
        void Match(bool useLineHighlighting = false);
        #endregion
    } // IDifferenceReader
} // SelsaRen.Common.MergeDiff.DifferenceReader
