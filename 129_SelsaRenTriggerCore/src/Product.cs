namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// Offers a collection of constants describing the SelsaRen Trigger product 
    /// </summary>
    public class Product
    {
        /// <summary>
        /// An <see cref="System.String"/> indicating the application's registry key
        /// </summary>
        public const string AppRegKey = "Software\\VB and VBA Program Settings\\SelsaRen\\SelsaRenAudit";

        /// <summary>
        /// An <see cref="System.String"/> indicating the application's server key
        /// </summary>
        public const string AppServerKey = "Software\\VB and VBA Program Settings\\SelsaRen\\Servers";

        /// <summary>
        /// An <see cref="System.String"/> indicating the company name
        /// </summary>
        public const string CompanyName = "SelsaRen";

        /// <summary>
        /// An <see cref="System.String"/> indicating the product name
        /// </summary>
        public const string ProductName = "SelsaRen Trigger";

        /// <summary>
        /// An <see cref="System.String"/> indicating the trigger file
        /// </summary>
        public const string TriggerFile = "\\triggers.sql";
    }
}
