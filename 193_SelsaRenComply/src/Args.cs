/*
 * Compares two strings case-insensitively after trimming surrounding whitespace from both.
 */
using System;

namespace SelsaRen.Comply
{
    public class Args
    {
        public static bool ArgumentIs(string value1, string value2)
        {
            return (String.Compare(value1.Trim(), value2.Trim(), true) == 0);
        }
    }
}
