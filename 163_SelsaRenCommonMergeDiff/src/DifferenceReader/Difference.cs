using System;

namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    /// <summary>
    /// A changed span of one line: where it starts, how long it is and what kind of change it is.
    /// </summary>
    [Serializable]
    public class Difference : IDifference
    {
        public Difference(int startPosition, int length, DifferenceType diffType)
        {
            StartPosition = startPosition;
            Length = length;
            DiffType = diffType;
        }

        public DifferenceType DiffType { get; set; }

        public int Length { get; set; }

        public int StartPosition { get; set; }
    }
}
