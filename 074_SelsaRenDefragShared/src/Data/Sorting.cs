/*
 * Sort direction; Descending is zero and therefore the default value.
 */
namespace SelsaRen.Defrag.Shared.Data
{
	public enum Sorting
	{
		Descending,
		Ascending,
	}
}
