/*
 * Builds a help link by filling a URL format with the product name, a four-digit version code and
 * the help topic.
 */
using SelsaRen.Common.Misc;
using System.Reflection;

namespace SelsaRen.Trigger.Core
{
    public class ProductUrl
    {
        public const string ProductHelpUrlFormat = "http://www.help-portal.example/help/redirect.aspx?product={0}&version={1}&topic={2}";

        public static string GetHelpLink(string helpTopic, string productHelpUrlFormat = null)
        {
            AssemblyName assemblyName = Assembly.GetExecutingAssembly().GetName();
            // Major and minor versions are each zero-padded to two digits, so version 3.5 gives
            // "0305".
            string productVersion = $"{assemblyName.Version.Major:D2}{assemblyName.Version.Minor:D2}";

            if (productHelpUrlFormat == null)
            {
                productHelpUrlFormat = ProductHelpUrlFormat;
            }

            return string.Format(productHelpUrlFormat, ProductInfo.Instance.ProductName, productVersion, helpTopic);
        }
    }
}
