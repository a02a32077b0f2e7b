/*
 * Names the three kinds of edit a single diff step can record.
 */
namespace SelsaRen.Common.MergeDiff.Algorithm
{
	public enum Operation
	{
		DELETE,
		INSERT,
		EQUAL
	}
}
