namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    /// <summary>
    /// Struct is used to hold the information about spaces that have been inserted in the line as preparation for the diff.
    /// </summary>
    internal struct InsertedSpaces
    {
        #region Properties

        /// <summary>
        /// Stored position of insertion/deletion.
        /// </summary>        
        public int startPos;

        /// <summary>
        /// Length of "insert" or "delete" operation.
        /// </summary>
        public int Length;

        #endregion
    }
}
