/*
 * Holds constant parameter names for the product name and version.
 */
namespace SelsaRen.Updater.Shared.Classes
{
    #region Class
    public class WebParams
    {
        public const string PRODUCT_NAME = "ProductName";
        public const string VERSION = "Version";
    }
    #endregion Class
}
