/*
 * Turns a SelsaRenProductId into names. The display name is the member's DescriptionAttribute
 * text, or the member name when there is none. That name is then used with spaces removed, and
 * finally as a license file name.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using System.IO;

namespace SelsaRen.Common.Misc
{
    public static class SelsaRenProductIdExtensions
    {
        public static string ProductName(this SelsaRenProductId productId)
        {
            DescriptionAttribute[] attributes = (DescriptionAttribute[])productId
                .GetType()
                .GetField(productId.ToString())
                .GetCustomAttributes(typeof(DescriptionAttribute), false);

            return attributes.Length > 0 ? attributes[0].Description : productId.ToString();
        }

        public static string ProductNameNoSpace(this SelsaRenProductId productId)
        {
            return productId.ProductName().Replace(" ", "");
        }

        public static string GetLicenseFileName(this SelsaRenProductId productId, string serverName)
        {
            // The server name is split at invalid file-name characters and rejoined with
            // underscores, so "a/b" becomes "a_b". A null or empty server name adds nothing.
            var serverPostfix = string.IsNullOrEmpty(serverName) ? "" : string.Join("_", serverName.Split(Path.GetInvalidFileNameChars()));
            // No separator is added, so "My Tool" with server "a/b" gives "MyToola_b.license".
            return productId.ProductNameNoSpace() + serverPostfix + ".license";
        }
    }
}
