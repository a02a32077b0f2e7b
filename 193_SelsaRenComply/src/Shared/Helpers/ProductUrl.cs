using System.Reflection;
using SelsaRen.Common.Misc;

namespace SelsaRen.Comply.Shared.Helpers
{
    public class ProductUrl
    {
        public const string ProductHelpUrlFormat = @"http://www.selsaren.com/help/redirect.aspx?product={0}&version={1}&topic={2}";

        /// <summary>
        /// Returns full help link associated with active help topic
        /// </summary>
        /// <param name="helpTopic">Help topic</param>
        /// <param name="productHelpUrlFormat">Product Help web link format</param>
        /// <returns>Full help link</returns>
        public static string GetHelpLink(string helpTopic, string productHelpUrlFormat = null)
        {
            var applicationName = Assembly.GetExecutingAssembly().GetName();
            // Major and minor are each padded to two digits, so version 3.1 becomes "0301". Build
            // and revision numbers are ignored.
            string version = string.Format(@"{0}{1}", applicationName.Version.Major.ToString(@"D2"), applicationName.Version.Minor.ToString(@"D2"));

            // Passing null falls back to the built-in format. Any custom format must accept
            // placeholders {0} product, {1} version and {2} topic.
            if (productHelpUrlFormat == null)
                productHelpUrlFormat = ProductHelpUrlFormat;

            // The help topic is inserted as is, without URL encoding.
            return string.Format(productHelpUrlFormat, @"SelsaRen Comply", version, helpTopic);
        }

        /// <summary>
        /// Sets root namespace
        /// </summary>
        /// <param name="assembly">Assembly</param>
        public static void InitializeProductInfo(Assembly assembly)
        {
            ProductInfo.Instance.Initialize(SelsaRenProductId.Audit, assembly.GetName().Version);
        }
    }
}
