using System;
using System.Text;

namespace SelsaRen.Activation
{
    internal static class StringExtensions
    {
        public static byte[] ConvertStringToByte(this string value)
        {
            return Encoding.UTF8.GetBytes(value);
        }

        public static string ToBase64String(this byte[] value)
        {
            return Convert.ToBase64String(value);
        }

        public static byte[] FromBase64String(this string value)
        {
            return Convert.FromBase64String(value);
        }
    }
}
