/*
 * Models a Table element in the report XML whose rows are lists of column strings.
 * AddColumnRowWithCondition appends two-column name and value rows. ColumnHeaderToRowHeader then
 * turns those rows into two rows, one of names and one of values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using SelsaRen.Monitor.Reporting.Types.XmlTypes;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports.CustomReportModels.XmlModels
{
    public class Table : XmlItem
    {
        public Table()
        {
        }

        public Table(CustomReportItemModel item) : base(item)
        {
        }

        [XmlAttribute("Type")]
        public TableType Type { get; set; }

        [XmlElement("Row")]
        public List<Row> Rows { get; set; }

        /// <summary>
        /// Rows must already hold a list, since neither constructor creates one; when condition is
        /// false nothing is added, so callers can list optional fields inline.
        /// </summary>
        public void AddColumnRowWithCondition(string columnName, string columnValue, bool condition = true)
        {
            if (!condition)
                return;

            Rows.Add(new Row
            {
                Columns = new List<string>
                {
                    columnName,
                    columnValue
                }
            });
        }

        /// <summary>
        /// Transposes the first two columns: rows (A,1), (B,2), (C,3) become (A,B,C) and (1,2,3).
        /// Every row needs at least two columns, and any column after the second is dropped.
        /// </summary>
        public void ColumnHeaderToRowHeader()
        {
            var rows = new List<Row>();

            for (var i = 0; i < 2; i++)
            {
                var row = new Row
                {
                    Columns = new List<string>()
                };

                for (var r = 0; r < Rows.Count; r++)
                {
                    row.Columns.Add(Rows.ElementAt(r).Columns.ElementAt(i));
                }

                rows.Add(row);
            }

            Rows = rows;
        }
    }
}
