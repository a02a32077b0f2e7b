using SelsaRen.Common.DependencyExplorer.Model;
using DependencyExplorer.Model.Database_Model;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace SelsaRen.Common.DependencyExplorer.Utils
{
    public static class UtilString
    {
        /// <summary>
        /// Returns maximum width of a single column.
        /// Calculate two values:
        /// 1 - Maximum width of a column names
        /// 2 - Maximum width of a native data types
        /// Any other, like nullable or indentity are not counted, they are fixed in size!
        /// </summary>
        public static IList<float> CalculateMaxSizeOfColumns(Graphics graphics, Font font, IList<ColumnModel> columns)
        {
            var sizes = new List<float>();

            var maxLabelWidthColumns = -1f;
            var maxDatatypeWidthColumns = -1f;
            foreach (var column in columns.ToList())
            {
                var size = graphics.MeasureString(column.Name, font);
                if (size.Width > maxLabelWidthColumns)
                    maxLabelWidthColumns = size.Width;

                if (AppSettings.Instance.OptionsSettings.ColumnDatatype)
                {
                    size = graphics.MeasureString(column.NativeTypeName, font);
                    if (size.Width > maxDatatypeWidthColumns)
                        maxDatatypeWidthColumns = size.Width;
                }                    
            }            
            sizes.Add(maxLabelWidthColumns + 5f);
            sizes.Add(maxDatatypeWidthColumns + 5f);
            return sizes;
        }

        /// <summary>
        /// Returns maximum width of a constraints containter.
        /// </summary>
        public static IList<float> CalculateMaxSizeOfConstraints(Graphics graphics, Font font, IList<ConstraintsModel> constraints)
        {
            var sizes = new List<float>();

            var maxLabelWidth = -1f;
            var maxReferenceWidth = -1f;
            foreach (var item in constraints.ToList())
            {
                var size = graphics.MeasureString(item.Name, font);
                if (size.Width > maxLabelWidth)
                    maxLabelWidth = size.Width;

                size = graphics.MeasureString(item.ColumReference, font);
                if (size.Width > maxReferenceWidth)
                    maxReferenceWidth = size.Width;
            }
            sizes.Add(maxLabelWidth + 5f);
            sizes.Add(maxReferenceWidth + 5f);
            return sizes;
        }
    }
}
