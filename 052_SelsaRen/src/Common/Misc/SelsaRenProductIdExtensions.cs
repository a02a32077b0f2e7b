/*
 * Turns a SelsaRenProductId value into a readable product name from the DescriptionAttribute on
 * the matching enum member, looked up through reflection.
 */
using System.ComponentModel;

namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// Extensions for display
    /// </summary>
    public static class SelsaRenProductIdExtensions
    {
        /// <summary>
        /// Get product name
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public static string ProductName(this SelsaRenProductId productId)
        {
            // The field is found by the name ToString() gives for the value; the false flag keeps
            // inherited attributes out of the search.
            var _displayAttributes = (DescriptionAttribute[])productId.GetType()
                                                                     .GetField(productId.ToString())
                                                                     .GetCustomAttributes(typeof(DescriptionAttribute), false);

            // A member without a Description falls back to its plain enum name.
            if (_displayAttributes.Length == 0)
            {
                return productId.ToString();
            }

            return _displayAttributes[0].Description;
        }
    }
}
