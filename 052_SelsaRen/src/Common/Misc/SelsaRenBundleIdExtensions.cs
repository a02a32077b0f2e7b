/*
 * Turns a SelsaRenBundleId value into a display name by reading the DescriptionAttribute placed on
 * its enum member through reflection.
 */
using System.ComponentModel;

namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// Extensions for bundle Ids
    /// </summary>
    public static class SelsaRenBundleIdExtensions
    {
        /// <summary>
        /// Get bundle name
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public static string BundleName(this SelsaRenBundleId productId)
        {
            // The member is located by the name ToString() returns, and inherited attributes are
            // not searched because the flag is false.
            var _displayAttributes = (DescriptionAttribute[])productId.GetType()
                                                                     .GetField(productId.ToString())
                                                                     .GetCustomAttributes(typeof(DescriptionAttribute), false);

            // When the member carries no Description, its declared enum name is returned
            // unchanged.
            if (_displayAttributes.Length == 0)
            {
                return productId.ToString();
            }

            return _displayAttributes[0].Description;
        }
    }
}
