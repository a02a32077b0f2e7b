/*
 * Compares two arguments for equality, ignoring surrounding whitespace and letter case.
 */
using System;

namespace SelsaRen.Comply
{
    public class Args
    {
        public static bool ArgumentIs(string value1, string value2)
        {
            return (string.Compare(value1.Trim(), value2.Trim(), true) == 0);
        }
    }
}
