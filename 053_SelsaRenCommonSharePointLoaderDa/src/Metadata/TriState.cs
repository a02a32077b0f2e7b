/*
 * Three values: False is zero, True is one and NA is two.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata
{
	public enum TriState
	{
        False,

        True,

        NA
	}
}
