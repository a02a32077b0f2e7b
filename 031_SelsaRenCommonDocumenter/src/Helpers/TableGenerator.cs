/*
 * Writes tables through a DocumentGenerator as a TableDescription lays them out. GenerateTable
 * renders a filtered list with one row per object and one cell per column, while
 * GeneratePropertyTable renders a single object as name/value rows, one per column. Both apply the
 * caption style to the header row and then the body style. Each column generator sets its own cell
 * format before writing data, and that format is restored before the next cell. The last column's
 * RestoreFormat runs after EndTable, so its format does not carry past the table.
 */
#region

using SelsaRen.Common.Documenter.Internal;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace SelsaRen.Common.Documenter.Helpers
{
    internal class TableGenerator<ContextType, ObjectType> 
        where ContextType : class
        where ObjectType : class
    {
        #region constructor

        /// <summary>
        /// No instances are created; callers use the static methods.
        /// </summary>
        private TableGenerator()
        {
        }

        #endregion

        #region methods

        /// <summary>
        /// A null object writes nothing. Columns become rows here, with the caption in the first
        /// cell and the column's data in the second. StartTable gets two null widths and no table
        /// width.
        /// </summary>
        internal static void GeneratePropertyTable(DocumentGenerator generator, ContextType context, ObjectType obj, TableDescription<ContextType, ObjectType> description)
        {
            if (obj == null)
            {
                return;
            }

            generator.SetStyle(StyleTypes.TableCaption);
            generator.StartTable(new WidthDescription[2], null);
            generator.InsertCell(Resources.NAME_COLUMN_CAPTION);
            generator.InsertCell("Value");
            generator.EndRow();

            if (description.BodyTableStyle == StyleTypes.Unknown)
            {
                generator.SetStyle(StyleTypes.PropertyTable);
            }
            else
            {
                generator.SetStyle(description.BodyTableStyle);
            }

            ITableColumnGenerator<ContextType, ObjectType> previous = null;
            foreach (var column in description.Columns)
            {
                generator.InsertCell();

                // Undoes the previous column's format before the caption is written, so the
                // caption cell uses the body style rather than the previous value's formatting.
                if (previous != null)
                {
                    previous.RestoreFormat(generator);
                }

                generator.Write(column.Caption);
                generator.InsertCell();
                column.SetFormat(generator);
                column.InsertDataInCell(generator, context, obj);
                generator.EndRow();

                previous = column;
            }
            generator.EndTable();

            if (previous != null)
            {
                previous.RestoreFormat(generator);
            }
        }

        /// <summary>
        /// Returns the filtered list whether or not anything was written, so callers get exactly
        /// the objects that passed CheckObject.
        /// </summary>
        internal static List<ObjectType> GenerateTable(DocumentGenerator generator, ContextType context, IEnumerable<ObjectType> objects, TableDescription<ContextType, ObjectType> description)
        {
            var list = objects.Where(sqlObject => description.CheckObject == null
                                                  || description.CheckObject.Invoke(sqlObject)).ToList();

            // if there are NO objects, and the setting about empty sections is NOT activated, return directly:
            if (list.Count <= 0 && !generator.Options.ShowEmptySections)
            {
                return list;
            }

            // write the header for the next section
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine(description.Header);

            // For an empty list with AlwaysShowTable false, only the header and the OnEmptyList
            // text are written. With AlwaysShowTable true, an empty list gives a table with only a
            // header row, followed by "Total: 0 …".
            if (!description.AlwaysShowTable && list.Count == 0)
            {
                generator.SetStyle(StyleTypes.TotalCounter);
                generator.WriteLine(description.OnEmptyList);
                
                return list;
            }

            generator.SetStyle(StyleTypes.TableCaption);
            // Widths line up with the columns by index.
            var widths = new WidthDescription[description.Columns.Count];
            for (var i = 0; i < description.Columns.Count; i++)
            {
                widths[i] = description.Columns[i].Width;
            }
            generator.StartTable(widths, description.TableWidth);
            foreach (var column in description.Columns)
            {
                generator.InsertCell(column.Caption);
            }
            generator.EndRow();

            generator.SetStyle(description.BodyTableStyle == StyleTypes.Unknown
                                   ? StyleTypes.Table
                                   : description.BodyTableStyle);

            ITableColumnGenerator<ContextType, ObjectType> previous = null;
            foreach (var sqlObject in list)
            {
                foreach (var column in description.Columns)
                {
                    generator.InsertCell();
                    // previous carries across rows, so the first cell of a row restores the format
                    // of the last column in the row before.
                    if (previous != null)
                    {
                        previous.RestoreFormat(generator);
                    }

                    column.SetFormat(generator);
                    column.InsertDataInCell(generator, context, sqlObject);

                    previous = column;
                }
                generator.EndRow();
            }
            generator.EndTable();

            if (previous != null)
            {
                previous.RestoreFormat(generator);
            }

            // finally, only if boolean is true, show the total count
            if (!description.ShowCount)
                return list;

            generator.SetStyle(StyleTypes.TotalCounter);
            // Three objects with ObjectNameForCounter "tables" give "Total: 3 tables"; the
            // invariant culture keeps the number's format the same on every machine.
            generator.WriteLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Total: {0} {1}", list.Count, description.ObjectNameForCounter));

            return list;
        }

        #endregion
    }
}
