/*
 * Placeholder difference that always reports EQUAL and throws when DiffType is assigned.
 */
namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
	public class NullDifference : IDifference
	{
		public DifferenceType DiffType
		{
			get { return DifferenceType.EQUAL; }

			set { throw new System.NotImplementedException(); }
		}

		public int Length { get; set; }

		public int StartPosition { get; set; }
	}
}
