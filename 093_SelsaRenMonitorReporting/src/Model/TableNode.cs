/*
 * A table element read from XML that is filled either from static Row children or from a SQL query
 * held in its text. Validate enforces that choice and checks that rows, columns and the optional
 * size lists agree. Compute produces string cells from the chosen source, fills in missing sizes
 * from the page's content width, and hands everything to TableGenerator.Table. Compute updates
 * Type, RowSpec and ColumnSpec on the node itself, so a later call sees the values resolved by the
 * earlier one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using SelsaRen.Monitor.Reporting.InputOutput;

namespace SelsaRen.Monitor.Reporting.Model
{
    // See the definition of the Table function for the meaning of these
    // attributes.
    public class TableNode : NodeBase
    {
        [XmlElement("Row")] 
        public List<RowNode> Children { get; set; }
        [XmlAttribute]
        public TableType Type { get; set; }
        [XmlText]
        public string DataSourceQuery { get; set; }
        [XmlAttribute]
        public string RowSizes
        {
            get { return RowSpec.ToString(); }
            set { RowSpec = new SizeSpecification(value); }
        }
        [XmlAttribute]
        public string ColumnSizes
        {
            get { return ColumnSpec.ToString(); }
            set { ColumnSpec = new SizeSpecification(value); }
        }

        [XmlIgnore]
        public SizeSpecification RowSpec { get; private set; }
        [XmlIgnore]
        public SizeSpecification ColumnSpec { get; private set; }

        public TableNode()
        {
            // Null specs leave Sizes null, which ResolveSizeSpecifications later treats as "use
            // defaults".
            Type = TableType.NoHeaders;
            Children = new List<RowNode>();
            RowSpec = new SizeSpecification(null);
            ColumnSpec = new SizeSpecification(null);
            DataSourceQuery = null;
        }

        public override void Validate()
        {
            if (Children == null)
                throw new System.ApplicationException("Children cannot be null");

            // Exactly one source is allowed: static rows or a query, never both and never neither;
            // when both are present the exception message is the query text.
            if (Children.Count == 0 && string.IsNullOrWhiteSpace(DataSourceQuery))
                throw new System.ApplicationException("Table requires either static content or sql data source");
            if (Children.Count > 0 && !string.IsNullOrWhiteSpace(DataSourceQuery))
                throw new System.ApplicationException(DataSourceQuery);
            
            foreach (var row in Children)
            {
                row.Validate();
            }

            if (Children.Count > 0)
            {
                int nColumns = Children[0].Children.Count;
                if (!Children.TrueForAll(c => c.Children.Count == nColumns))
                {
                    throw new System.ApplicationException("All rows should have the same number of columns");
                }
                // Column sizes may number fewer than the columns, with the rest filled in at
                // Compute time, but not more.
                if (ColumnSpec.Sizes != null && ColumnSpec.Sizes.Length > nColumns)
                {
                    throw new System.ApplicationException("Invalid number of entries in size specification");
                }
                // Row sizes are accepted as one entry whatever the row count, or one per row: with
                // 3 rows, "10mm" and "10,10,12mm" pass while "10,12mm" throws.
                if (RowSpec.Sizes != null && RowSpec.Sizes.Length > 1 &&
                    RowSpec.Sizes.Length != Children.Count)
                {
                    throw new System.ApplicationException("Invalid number of entries in size specification");
                }
            }
        }

        public override ReportItem Compute(GeneratingContext context, string format)
        {
            int nRows;
            int nColumns;
            IList<string[]> data;
            if (Children.Count > 0)
            {
                data = TableGenerator.ComputeCellValues(this, context.Parameters.Parameters, out nRows, out nColumns);
            }
            else
            {
                // A query table without headers is switched to RowHeader, and the change stays on
                // the node.
                if (Type == TableType.NoHeaders)
                {
                    Type = TableType.RowHeader;
                }
                var rawData =
                    DataSourceHelper.FetchData(DataSourceQuery, context.Parameters.Parameters, true);
                data = DataSourceHelper.ToStringCells(rawData);
                nRows = data.Count;
                // The column count is read from the first returned row, so this relies on the
                // query returning at least one row.
                nColumns = data[0].Length;
            }

            // Runs only after the column count is known, because default column widths are split
            // over nCols.
            ResolveSizeSpecifications(context.ContentAreaWidth, nColumns);

            return TableGenerator.Table(Type, data, RowSpec.Sizes, ColumnSpec.Sizes);
        }

        private void ResolveSizeSpecifications(Unit contentAreaWidth, int nCols)
        {
            // With no row sizes given, a single default row height is used.
            if (RowSpec.Sizes == null)
            {
                RowSpec.Sizes = new[] { InputOutput.Style.DefaultTableRowHeight };
            }
            if (ColumnSpec.Sizes == null)
            {
                if (Type.IsFirstColumnHeader())
                {
                    // Set width of the first column
                    ColumnSpec.Sizes = TableGenerator.DistributeColumns(
                        new[] { InputOutput.Style.DefaultHeaderColumnWidth },
                        contentAreaWidth,
                        nCols);                    
                }
                else
                {
                    // Splits the width evenly: an 18cm content area with 3 columns gives three 6cm
                    // columns.
                    ColumnSpec.Sizes =
                        Enumerable.Repeat(contentAreaWidth/nCols, nCols)
                            .ToArray();
                }
            }
            else if (ColumnSpec.Sizes.Length < nCols)
            {
                ColumnSpec.Sizes = TableGenerator.DistributeColumns(
                    ColumnSpec.Sizes,
                    contentAreaWidth,
                    nCols);
            }
        }
    }
}
