/*
 * Names of the query parameters the updater sends to the update service with each info request.
 */
namespace SelsaRen.Updater.Shared.Classes
{
    public class WebParams
    {
        public const string PRODUCT_NAME = "ProductName";
        public const string VERSION = "Version";
    }
}
