using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using SelsaRen.Engine;
using SelsaRen.Log;
using SelsaRen.Log.Exports;

namespace SelsaRen.LogCore
{
    /// <summary>
    /// Writes row operations read from a log as a T-SQL script that does them again: INSERT with
    /// the row's values, UPDATE of the changed columns and DELETE, each found by the row's key
    /// (primary key, else clustered index, else all its old values), each batch ended by GO.
    /// The columns included are written as a comment line above each statement. On a server under
    /// evaluation no row values are written: each operation gets the no-rows message instead.
    /// </summary>
    public class SqlExportVisitor : IDmlLogOperationVisitor
    {
        private readonly string m_fileName;
        private readonly ExportVisitorColumns m_includedColumns;
        private TextWriter m_writer;
        protected WriterAdapter.Formatter m_formatter;

        public SqlExportVisitor(string fileName, bool isServerUnderEvaluation, string productName, ExportVisitorColumns includedColumns)
        {
            m_fileName = fileName;
            IsServerUnderEvaluation = isServerUnderEvaluation;
            ProductName = productName;
            m_includedColumns = includedColumns ?? new ExportVisitorColumns();
        }

        public bool IsServerUnderEvaluation { get; }

        public string ProductName { get; }

        /// <summary>
        /// Opens the script file (added to when append is set).
        /// </summary>
        public virtual void Open(bool append)
        {
            m_formatter = new SqlFormatter();
            SetTextWriterAndFormatter(new StreamWriter(m_fileName, append, Encoding.Unicode), m_formatter);
        }

        public virtual void Close()
        {
            if (m_writer != null)
            {
                m_writer.Flush();
                m_writer.Dispose();
                m_writer = null;
            }
        }

        /// <summary>
        /// Writes one operation.
        /// </summary>
        public void Write(DmlLogOperation operation)
        {
            operation.Accept(this);
        }

        public object Visit(InsertRowOperation operation)
        {
            if (!HasValues(operation, operation.Row))
            {
                return null;
            }

            WriteColumns(operation, operation.Row);
            List<Field> fields = ExportVisitorHelpers.GetFields(operation.Row);
            WriteLine(string.Format("INSERT INTO {0} ({1}) VALUES ({2})",
                operation.Table.FullName,
                string.Join(", ", fields.Select(f => Quote(f.Name))),
                string.Join(", ", fields.Select(f => m_formatter.FormatToRaw(f)))));
            WriteGo();
            WriteEmptyLineRaw();
            return null;
        }

        public object Visit(UpdateRowOperation operation)
        {
            if (!HasValues(operation, operation.RowBefore) || !HasValues(operation, operation.RowAfter))
            {
                return null;
            }

            WriteColumns(operation, operation.RowAfter);
            Dictionary<int, Field> before = ExportVisitorHelpers.GetFields(operation.RowBefore).ToDictionary(f => f.ColumnId);
            List<Field> changed = ExportVisitorHelpers.GetFields(operation.RowAfter)
                .Where(f => !before.TryGetValue(f.ColumnId, out Field old) || !(Equals(old.GetValue(), f.GetValue()) || old.GetValue() is byte[] oldBytes && f.GetValue() is byte[] newBytes && oldBytes.SequenceEqual(newBytes)))
                .ToList();
            WriteLine(string.Format("UPDATE {0} SET {1} WHERE {2}",
                operation.Table.FullName,
                string.Join(", ", changed.Select(f => Quote(f.Name) + " = " + m_formatter.FormatToRaw(f))),
                WhereClause(operation.Table, operation.RowBefore)));
            WriteGo();
            WriteEmptyLineRaw();
            return null;
        }

        public object Visit(DeleteRowOperation operation)
        {
            if (!HasValues(operation, operation.Row))
            {
                return null;
            }

            WriteColumns(operation, operation.Row);
            WriteLine(string.Format("DELETE FROM {0} WHERE {1}", operation.Table.FullName, WhereClause(operation.Table, operation.Row)));
            WriteGo();
            WriteEmptyLineRaw();
            return null;
        }

        protected void SetTextWriterAndFormatter(TextWriter writer, WriterAdapter.Formatter formatter)
        {
            m_writer = writer;
            m_formatter = formatter;
        }

        protected void FlushStreamWriter()
        {
            m_writer.Flush();
        }

        /// <summary>
        /// Written in place of an operation whose row values are not available.
        /// </summary>
        protected virtual void OutputNoRowsAvailableError(DmlLogOperation operation)
        {
            WriteLine(string.Format("-- {0} {1}: {2}", ExportVisitorHelpers.GetOperationTypeName(operation), operation.Table?.FullName,
                IsServerUnderEvaluation ? "row values are not exported on a server under evaluation" : "no row values available"));
            WriteEmptyLineRaw();
        }

        protected virtual void WriteEmptyLineRaw()
        {
            m_writer.WriteLine();
        }

        protected virtual void WriteGo()
        {
            m_writer.WriteLine("GO");
        }

        protected void WriteLine(string text)
        {
            m_writer.WriteLine(text);
        }

        private bool HasValues(DmlLogOperation operation, Row row)
        {
            if (IsServerUnderEvaluation || row == null || !row.IsValid)
            {
                OutputNoRowsAvailableError(operation);
                return false;
            }
            return true;
        }

        private void WriteColumns(DmlLogOperation operation, Row row)
        {
            if (m_includedColumns.Count == 0)
            {
                return;
            }

            var values = new List<string>();
            foreach (LocalAuditorForLogClient.Column column in m_includedColumns.ColumnsList)
            {
                switch (column)
                {
                    case LocalAuditorForLogClient.Column.Operation:
                        values.Add(ExportVisitorHelpers.GetOperationTypeName(operation));
                        break;
                    case LocalAuditorForLogClient.Column.Schema:
                        values.Add(operation.Table.SchemaName);
                        break;
                    case LocalAuditorForLogClient.Column.Object:
                        values.Add(operation.Table.Name);
                        break;
                    case LocalAuditorForLogClient.Column.TransactionState:
                        values.Add(ExportVisitorHelpers.GetTransactionStateName(operation.TransactionState));
                        break;
                    case LocalAuditorForLogClient.Column.BeginTime:
                        values.Add(ExportVisitorHelpers.DateToString(operation.BeginTime));
                        break;
                    case LocalAuditorForLogClient.Column.UserName:
                        values.Add(operation.UserName ?? ExportVisitorHelpers.NULL_STRING);
                        break;
                    case LocalAuditorForLogClient.Column.Key:
                        values.Add(ExportVisitorHelpers.GetIdKey(operation.Table, row, null));
                        break;
                }
            }
            WriteLine("-- " + ExportVisitorHelpers.FixNonPrintChars(string.Join(ExportVisitorHelpers.PIPE, values)));
        }

        /// <summary>
        /// The row's key columns compared with its values: the primary key, else the clustered
        /// index key, else every column; NULL values are compared with IS NULL.
        /// </summary>
        private string WhereClause(ITable table, Row row)
        {
            Row key = table.HasPrimaryKey ? row.PrimaryKey : table.HasClusteredIndex ? row.ClusteredKey : row;
            if (key.Count == 0)
            {
                key = row;
            }

            return string.Join(" AND ", key.Select(f => f.IsNull
                ? Quote(f.Name) + " IS NULL"
                : Quote(f.Name) + " = " + m_formatter.FormatToRaw(f)));
        }

        private static string Quote(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }
    }
}
