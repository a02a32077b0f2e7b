/*
 * Uses a Graphics and Font to measure the widest text in two parts of a table node: column names
 * and data types, or constraint names and referenced columns. Each method scans the list once with
 * MeasureString and keeps two running maxima. It returns them as a two-element list, names first
 * and the other text second, each with 5 added.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DependencyExplorer.Model;
using DependencyExplorer.Model.Database_Model;

namespace DependencyExplorer.Utils
{
    /// <summary>
    ///   Static methods for instance managment of strings  
    /// </summary>
    public static class UtilString
    {

        /// <summary>
        ///   Search and return highest lenght of string
        /// </summary>
        /// <param name="graphics">Graphics</param>
        /// <param name="font">Font</param>
        /// <param name="columns">Columns</param>
        public static IList<float> CalculateMaxSizeOfColumns(Graphics graphics , Font font, IList<ColumnModel> columns)
        {
            IList<float> sizes = new List<float>();

            // Both maxima start at -1, so an empty list, or ColumnDatatype turned off, gives -1 +
            // 5 = 4 for that entry.
            float max = -1;
            float maxDatatype = -1;

            foreach (ColumnModel item in columns.ToList())
            {
                SizeF size = graphics.MeasureString(item.Name, font);
                if (size.Width > max)
                {
                    max = size.Width;
                }

                // Data type widths are measured only when the ColumnDatatype option is on, and the
                // flag is read again for each column.
                if (AppSettings.Instance.OptionsSettings.ColumnDatatype)
                {
                    size = graphics.MeasureString(item.NativeTypeName.ToString(), font);
                    if (size.Width > maxDatatype)
                    {
                       maxDatatype = size.Width;
                    }
                }
            }

            // Example: name widths of 40.2 and 61.5 give 61.5 + 5 = 66.5 as the first entry.
            sizes.Add(max + 5);
            sizes.Add(maxDatatype + 5);

            return sizes;
        }


        /// <summary>
        ///   Search and return highest lenght of string
        /// </summary>
        /// <param name="graphics">Graphics</param>
        /// <param name="font">Font</param>
        /// <param name="constraints">ConstrainsModel</param>
        public static IList<float> CalculateMaxSizeOfConstraints(Graphics graphics, Font font, IList<ConstraintsModel> constraints)
        {
            IList<float> sizes = new List<float>();

            float max = -1;
            float maxDatatype = -1;

            foreach (ConstraintsModel item in constraints.ToList())
            {
                SizeF size = graphics.MeasureString(item.Name, font);
                if (size.Width > max)
                {
                    max = size.Width;
                }

                // The second maximum tracks ColumReference widths, even though the local keeps the
                // name maxDatatype.
                size = graphics.MeasureString(item.ColumReference, font);
                if (size.Width > maxDatatype)
                {
                    maxDatatype = size.Width;
                }
            }

            sizes.Add(max + 5);
            sizes.Add(maxDatatype + 5);

            return sizes;
        }

    }
}
