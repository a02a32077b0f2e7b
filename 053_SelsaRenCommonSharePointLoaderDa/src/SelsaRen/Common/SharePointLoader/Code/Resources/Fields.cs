/*
 * Holds the field type name TaxonomyField as a shared string constant.
 */
namespace SelsaRen.Common.SharePointLoader.Code.Resources
{
	public static class Fields
	{
        public const string TaxonomyField = "TaxonomyField";
	}
}
