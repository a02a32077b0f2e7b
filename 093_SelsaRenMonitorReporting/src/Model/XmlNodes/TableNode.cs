/*
 * XML-bound definition of a report table. Child Row elements give static content, attributes give
 * filters, resources and sources, and the element text is a data source query. Validate requires
 * exactly one of rows or query and checks that all rows have the same column count. Compute turns
 * the node into a Table in the HTML context.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Monitor.Reporting.Model.HtmlModels.Base;
using SelsaRen.Monitor.Reporting.Model.HtmlModels.Table;
using SelsaRen.Monitor.Reporting.Model.ReportParams;
using SelsaRen.Monitor.Reporting.Types.XmlTypes;
using SelsaRen.Monitor.Shared.CRD.Types;
using System.Xml.Serialization;

namespace SelsaRen.Monitor.Reporting.Model.XmlNodes
{
    public class TableNode : NodeBase, IReportItemNode
    {
        [XmlElement("Row")]
        public List<RowNode> Children { get; set; } = new List<RowNode>();
        [XmlAttribute]
        public int Id { get; set; }
        /// <summary>
        /// Defaults to RowHeader when the XML omits the attribute.
        /// </summary>
        [XmlAttribute]
        public TableType Type { get; set; } = TableType.RowHeader;
        [XmlAttribute]
        public string Name { get; set; } = string.Empty;
        [XmlAttribute]
        public FilterOptions FilterOptions { get; set; }
        [XmlAttribute]
        public int ResourcesCategory { get; set; }
        [XmlAttribute]
        public List<Guid> Resources { get; set; }
        [XmlAttribute]
        public List<Guid> Sources { get; set; }
        [XmlAttribute]
        public string WaitType { get; set; }
        [XmlAttribute]
        public int AlertState { get; set; }
        [XmlAttribute]
        public int AlertSeverity { get; set; }
        [XmlAttribute]
        public int Fragmentation { get; set; }
        [XmlText]
        public string DataSourceQuery { get; set; }

        public override void Validate()
        {
            if (Children == null) { throw new ApplicationException("Children cannot be null"); }
            if (Children.Count == 0 && string.IsNullOrWhiteSpace(DataSourceQuery)) {throw new ApplicationException("Table requires either static content or sql data source");}
            // Rows and a query together are rejected, with the query text itself as the exception
            // message.
            if (Children.Count > 0 && !string.IsNullOrWhiteSpace(DataSourceQuery)){throw new ApplicationException(DataSourceQuery);}

            foreach (RowNode row in Children)
            {
                // Rows are validated before the column check. That check compares every row with
                // the first row's column count, so rows of 3, 3 and 2 cells throw.
                row.Validate();
            }
            //IF rows exist all rows need to have the same number of columns
            if (Children.Count > 0)
            {
                int nColumns = Children[0].Children.Count;
                if (!Children.TrueForAll(c => c.Children.Count == nColumns))
                {
                    throw new ApplicationException("All rows should have the same number of columns");
                }
            }
        }

        public override void Compute(HtmlContext context, ReportParameters reportParams)
        {
            // Building the Table resolves its title and query and fills static cells immediately.
            context.ReportItems.Add(new Table(this, reportParams));
        }
    }
}
