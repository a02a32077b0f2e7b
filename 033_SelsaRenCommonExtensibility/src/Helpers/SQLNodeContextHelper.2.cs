using SelsaRen.Common.Extensibility.Utils;
using System;
using System.Globalization;
using System.Text;

namespace SelsaRen.Common.Extensibility.Helpers
{
    /// <summary>
    ///     Helper class with static methods, which minimize code in Wrapper.cs
    /// </summary>
    public static class SQLNodeContextHelper
    {
        /// <summary>
        ///     Retrieves full path from SQLNodeInfo
        /// </summary>
        /// <param name="nodeInfo">SQL Node Info</param>
        /// <returns>Full path of node, or string.Empty</returns>
        internal static string GetNavigationContext(object nodeInfo)
        {
            if (nodeInfo == null)
            {
                return string.Empty;
            }

            // get Context & UniqueName & type of object from node
            var context = ReflectionHelper.GetProperty(nodeInfo, "Context") as string;
            object parent = ReflectionHelper.GetProperty(nodeInfo, "Parent");
            string contextParent = parent == null ? null : ReflectionHelper.GetProperty(parent, "Context") as string;

            // Without a parent, or when the parent's context differs, the node's own context is
            // already its full path.
            if (parent == null || context != contextParent)
            {
                // if there's no parent and type of object, return context
                return context;
            }

            // Falls back to Name when UniqueName is missing or empty.
            string name = ReflectionHelper.GetProperty(nodeInfo, null, new[] { "UniqueName" }) as string;
            if (string.IsNullOrEmpty(name))
            {
                // if there's no UniqueName
                name = ReflectionHelper.GetProperty(nodeInfo, "Name") as string;
            }

            string queryHint = ReflectionHelper.GetProperty(nodeInfo, null, new[] { "QueryHint" }) as string;
            if (string.IsNullOrEmpty(queryHint))
            {
                // Produces e.g. "Server/Folder[@Name='O''Brien']" when no query hint is present.
                return string.Format(CultureInfo.InvariantCulture, "{0}/Folder[@Name='{1}']", context,
                    EscapeString(name)
                );
            }

            return string.Format(CultureInfo.InvariantCulture, "{0}/Folder[@Name='{1}' and @Type='{2}']", context,
                EscapeString(name),
                EscapeString(queryHint)
            );
        }

        /// <summary>
        ///     Escape string so single quotes will not cause SplitNavigationContext to parse string incorrectly
        /// </summary>
        /// <param name="text">String to escape</param>
        /// <returns>Escaped string</returns>			
        private static string EscapeString(string text)
        {
            StringBuilder sb = new StringBuilder();

            // Doubles each single quote, e.g. "it's" becomes "it''s", so the quoted value stays
            // inside its delimiters. A null text throws here.
            foreach (char c in text)
            {
                sb.Append(c);

                if ('\'' == c)
                {
                    // single quote
                    sb.Append(c);
                }
            }

            return sb.ToString();
        }
    }
}
