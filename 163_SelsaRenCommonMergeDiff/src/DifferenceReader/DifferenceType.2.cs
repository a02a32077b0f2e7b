/*
 * Lists the categories a compared difference can be labelled with.
 */
namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
	public enum DifferenceType
	{
		UNKNOWN,
		EQUAL,
		ADDED,
		DELETED,
		MODIFIED,
		CONFLICT
	}
}
