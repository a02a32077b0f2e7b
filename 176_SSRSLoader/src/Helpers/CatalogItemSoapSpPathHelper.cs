/*
 * Separator and URL marker for SharePoint-integrated catalog paths.
 */
namespace SSRSLoader.Helpers
{
    internal static class CatalogItemSoapSpPathHelper
    {
        public const char SEPARATOR = '/';
        public const string SP_URL_SIGN = "_vti_bin";
    }
}
