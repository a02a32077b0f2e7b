/*
 * Derives product facts from a SelsaRenProducts value: its number packs a product id and a build
 * version, its display name comes from a Description attribute, and the licence file name joins
 * name, version and an optional server.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;

namespace SelsaRen.Activation
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Integer division by 10000 keeps the upper digits: a value of 1232014 gives 123 here and
        /// 2014 from MajorBuildVersion.
        /// </summary>
        public static int ProductId(this SelsaRenProducts activationProducts)
        {
            var temp = (long)activationProducts / 10000;
            return (int) temp;
        }

        public static int MajorBuildVersion(this SelsaRenProducts activationProducts)
        {
            var temp = (long)activationProducts % 10000;
            return (int)temp;
        }

        public static string ProductName(this SelsaRenProducts activationProducts)
        {
            FieldInfo fi = activationProducts.GetType().GetField(activationProducts.ToString());
            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
            var defaultValue = activationProducts.ToString();

            // Falls back to the enum member's own name when it has no Description attribute.
            return attributes != null && attributes.Length > 0 ? attributes[0].Description : defaultValue;
        }

        internal static string GetSafeFileName(string filename)
        {
            // Each invalid file-name character becomes a split point, so it is replaced by an
            // underscore: "A\B:C" gives "A_B_C".
            return String.Join("_", filename.Split(Path.GetInvalidFileNameChars()));
        }

        public static string GetLicenceFileName(this SelsaRenProducts activationProducts, string serverName)
        {
            // A product described as "My Tool" at build 2014 with server "HOST\INST" gives
            // "MyTool2014HOST_INST.license"; a null or empty server adds nothing.
            return GetSafeFileName(string.Format("{0}{1}.license",
                activationProducts.CombineProductNameAndVersion(),
                string.IsNullOrEmpty(serverName)? string.Empty : serverName));
        }

        public static string CombineProductNameAndVersion(this SelsaRenProducts activationProducts)
        {
            var safeProductName = activationProducts.ProductName().Replace(" ", string.Empty);
            var safeMajorBuildVersion = activationProducts.MajorBuildVersion().ToString();

            return string.Format("{0}{1}",safeProductName,safeMajorBuildVersion);
        }
    }
}
