using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Helpers
{
    public class ProductUrl
    {
        /// <summary>
        /// The three placeholders are product name, version and topic, in that order.
        /// </summary>
        public const string ProductHelpUrlFormat = "http://www.help-portal.example/help/redirect.aspx?product={0}&version={1}&topic={2}";

        /// <summary>
        /// Gets the ComplyServer help URL
        /// </summary>
        /// <param name="helpTopic"></param>
        /// <param name="productHelpUrlFormat">product help URL format, string containing three tokens for replacement:
        /// {0} - product name (SelsaRen Audit)
        /// {1} - product version, in form: [major][minor], for example: 1501 for version 15.1
        /// {2} - help topic link: ahsk, setup, dowa etc.
        /// Type: string
        /// </param>
        /// <returns></returns>
        public static string GetHelpLink(string helpTopic, string productHelpUrlFormat = null)
        {
            AssemblyName thisAssemblyName = Assembly.GetExecutingAssembly().GetName();
            // Major and minor are padded to two digits each, so version 15.1 becomes "1501".
            string htmlHelpFolderName = string.Format("{0}{1}", thisAssemblyName.Version.Major.ToString("D2"),
                                  thisAssemblyName.Version.Minor.ToString("D2"));

            if (productHelpUrlFormat == null)
            {
                productHelpUrlFormat = ProductHelpUrlFormat;
            }
            return string.Format(productHelpUrlFormat, "SelsaRen Audit", htmlHelpFolderName, helpTopic);
        }
    }
}
