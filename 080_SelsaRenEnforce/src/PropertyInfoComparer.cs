using System.Collections;
using System.Reflection;

namespace SelsaRen.Enforce
{
    internal class PropertyInfoComparer : IComparer
    {
        /// <summary>
        /// Compare properties comparer
        /// </summary>
        /// <param name="x">One property info</param>
        /// <param name="y">Another property info</param>
        /// <returns>Result of comparing property names</returns>
        public int Compare(object x, object y)
        {
            PropertyInfo pi1 = x as PropertyInfo;
            PropertyInfo pi2 = y as PropertyInfo;
            // Names are compared case-insensitively, so "Name" and "name" sort as equal; both
            // arguments must be PropertyInfo, otherwise the "as" casts yield null and the Name
            // access throws.
            return string.Compare(pi1.Name, pi2.Name, true);
        }
    }
}
