/*
 * Holds where a run of inserted spaces starts and how long it is.
 */
namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    internal struct InsertedSpaces
    {
        public int startPos;
        public int Length;
    }
}
