/*
 * String and list helpers: a substring cut by begin and end index instead of by length, and an
 * in-place list splice that returns the removed items.
 */
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.MergeDiff.Algorithm
{
    static class CompatibilityExtensions
    {
        // JAVA SUBSTRING ALTERNATIVE
        // ported from https://stackoverflow.com/questions/42582714/why-does-the-java-string-substring-method-not-work-in-c-sharp
        public static string JavaSubstring(this string s, int begin, int end)
        {
            // Example: begin 2 and end 5 give length 3, the characters at indexes 2 to 4.
            return s.Substring(begin, end - begin);
        }

        public static List<T> Splice<T>(this List<T> input, int start, int count, params T[] objects)
        {
            List<T> deletedRange = input.GetRange(start, count);
            input.RemoveRange(start, count);
            input.InsertRange(start, objects);
            return deletedRange;
        }
    }
}
