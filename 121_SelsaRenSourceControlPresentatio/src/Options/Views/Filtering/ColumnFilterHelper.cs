/*
 * Turns a list of strings into one line by running each item through a format pattern and putting
 * a separator between neighbours.
 */
using System.Collections.Generic;
using System.Text;

namespace SelsaRen.SourceControl.Presentation.Options.Views.Filtering
{
    public static class ColumnFilterHelper
    {
        public static string GetCheckedFor(List<string> checkedItems)
        {
            return BuildString(checkedItems, "{0}", ", ");
        }

        private static string BuildString(IList<string> items, string query, string op)
        {
            var sb = new StringBuilder();

            for (var i = 0; i < items.Count; i++)
            {
                var item = items[i];
                sb.Append(string.Format(query, item));

                // The separator goes only between items, so ["a","b","c"] gives "a, b, c", one
                // item gives no separator, and an empty list gives an empty string.
                if (i != items.Count - 1)
                {
                    sb.Append(op ?? string.Empty);
                }
            }

            return sb.ToString();
        }
    }
}
