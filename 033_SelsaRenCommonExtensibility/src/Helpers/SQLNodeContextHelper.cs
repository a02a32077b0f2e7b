/*
 * Builds a path for a navigation tree node whose members are read by reflection. The node's own
 * Context is used as is unless it equals its parent's Context. In that case a Folder step naming
 * the node, plus its query hint if it has one, is appended with quotes escaped.
 */
using SelsaRen.Common.Extensibility.Utils;

using System;
using System.Globalization;
using System.Text;

namespace SelsaRen.Common.Extensibility.Helpers
{
    /// <summary>
    /// Class for internal use, must not be used in user code
    /// </summary>
    public static class SQLNodeContextHelper
    {
        internal static string GetNavigationContext(object nodeInfo)
        {
            if (nodeInfo == null)
                return string.Empty;

            var tmpContext = ReflectionHelper.GetProperty(nodeInfo, "Context") as string;
            var parentNode = ReflectionHelper.GetProperty(nodeInfo, "Parent");
            var parentNodeContext = parentNode == null ? null : ReflectionHelper.GetProperty(parentNode, "Context") as string;

            // A root node, or one whose Context differs from its parent's, already has its own
            // path, so it is returned unchanged, even if that Context is null.
            if (parentNode == null || (tmpContext != parentNodeContext))
                return tmpContext;

            var nodeUnique = ReflectionHelper.GetProperty(nodeInfo, null, new string[] { "UniqueName" }) as string;
            if (string.IsNullOrEmpty(nodeUnique))
                nodeUnique = ReflectionHelper.GetProperty(nodeInfo, "Name") as string;

            var queryHint = ReflectionHelper.GetProperty(nodeInfo, null, new string[] { "QueryHint" }) as string;
            // Example: Context "S/D", name "A'B" and no hint gives "S/D/Folder[@Name='A''B']";
            // with hint "T" the step becomes "[@Name='A''B' and @Type='T']".
            if (string.IsNullOrEmpty(queryHint))
                return string.Format(CultureInfo.InvariantCulture, "{0}/Folder[@Name='{1}']", tmpContext, EscapeString(nodeUnique));
            else
                return string.Format(CultureInfo.InvariantCulture, "{0}/Folder[@Name='{1}' and @Type='{2}']", tmpContext, EscapeString(nodeUnique), EscapeString(queryHint));
        }

        private static string EscapeString(string text)
        {
            StringBuilder sb = new StringBuilder();
            // Each apostrophe is written twice, so a name cannot close the quoted literal in the
            // path early.
            foreach (char ch in text)
            {
                sb.Append(ch);
                if ('\'' == ch)
                    sb.Append(ch);
            }
            return sb.ToString();
        }
    }
}
