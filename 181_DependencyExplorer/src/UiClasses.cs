// Used by the node drawers of this part: the node style setting's values and the column data type
// helper.
using System;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using SelsaRen.Common.DependencyExplorer;
using SelsaRen.Common.DependencyExplorer.Model.Types;
using SelsaRen.Common.DependencyExplorer.Utils;
using SelsaRen.Common.DependencyExplorer.View.UI;
using SelsaRen.Common.UI;

namespace SelsaRen.Common.UI.Classes
{
    /// <summary>
    /// The values of AppSettings.SelectedStyle (1 is the classic style, whose nodes carry colours and icons).
    /// </summary>
    public enum ToolStripSelectedStyle
    {
        Classic = 1
    }
}

namespace DependencyExplorer.View.Styles.NodeStyle
{
    /// <summary>
    /// Reads a column's native type text (such as "nvarchar(50)") into its SqlDataTypes member and
    /// sizes, writes it back as text and gives the colour its type is shown in.
    /// </summary>
    internal static class ColumnDataTypesHelper
    {
        public static SqlDataTypesHelper Parse(string nativeTypeName, bool ignoreCase)
        {
            string text = (nativeTypeName ?? string.Empty).Trim();
            Match match = Regex.Match(text, @"^\[?(?<name>[A-Za-z_0-9]+)\]?\s*(\((?<args>[^)]*)\))?");
            string name = match.Success ? match.Groups["name"].Value : text;
            string args = match.Groups["args"].Value;
            bool isMax = args.Trim().Equals("max", StringComparison.OrdinalIgnoreCase);
            string member = isMax ? name + "Max" : name;
            SqlDataTypes type;
            if (!Enum.TryParse(member, ignoreCase, out type) && !Enum.TryParse(name, ignoreCase, out type))
                return new SqlDataTypesHelper(SqlDataTypes.Sql_Variant, null, text);
            var parameters = isMax || args.Length == 0
                ? null
                : args.Split(',').Select(a => int.TryParse(a.Trim(), out int value) ? value : 0).ToList();
            return new SqlDataTypesHelper(type, parameters, text);
        }

        /// <summary>
        /// The type name with its sizes, as written in the column list (for example "NVarChar(50)").
        /// </summary>
        public static string ToString(SqlDataTypesHelper type, bool upperCase)
        {
            string name = type.Type.ToString();
            if (name.EndsWith("Max"))
                name = name.Substring(0, name.Length - 3) + "(MAX)";
            else if (type.Parameters != null && type.Parameters.Count > 0)
                name += "(" + string.Join(",", type.Parameters) + ")";
            return upperCase ? name.ToUpperInvariant() : name;
        }

        public static Color GetTextColor(SqlDataTypes type, NodeStyle nodeStyle)
        {
            return AppSettings.Instance.SelectedTheme == Theme.Dark ? Color.FromArgb(86, 156, 214) : Color.FromArgb(0, 0, 255);
        }
    }
}
