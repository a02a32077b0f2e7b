/*
 * Describes an INSERT: the target columns it lists and the kind of source that supplies the rows.
 * Both values are recomputed from the statement node on every read.
 */
using System;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript { 
    ///<summary>
    ///Структура команды INSERT ... SELECT
    ///</summary>
    public sealed class InsertStatement: ChangeDataStatement
    {
        public InsertStatement(StatementBuilder builder): base(builder) { }

        public string[] ColumnsList => LazyLoadedColumnsList();

        public InsertSourceKind SourceKind => LazyLoadedInsertSourceKind();

        private string[] LazyLoadedColumnsList()
        {
            // Splits the column list text on commas and trims each part, so 'a, b ,c' gives three
            // names: a, b and c.
            string[] col_lst = Stick.Text("insert_values_clause/insert_column_list/object_name_list")?.Split(',')
                    .TrimAll();

            // A missing list, or an empty one (Split then yields a single empty string), becomes
            // an empty array, so this never returns null.
            if (col_lst == null || col_lst.Length == 1 && col_lst[0].IsEmpty())
                col_lst = new string[0];

            return col_lst;
        }

        private InsertSourceKind LazyLoadedInsertSourceKind()
        {
            // Checked in order: a SELECT source, then EXEC of a procedure, then EXEC of an
            // expression. When none of these nodes has text, the source counts as Values.
            if (Stick.Text("./insert_values_clause/insert_values_object/select_statement") != "")
                return InsertSourceKind.Select;

            if (Stick.Text("./insert_values_clause/insert_values_object/execute_statement/execute_statement_as_procedure") !=
                    "")
                return InsertSourceKind.ExecProcedure;

            if (Stick.Text(
                        "./insert_values_clause/insert_values_object/execute_statement/execute_statement_as_expression") != "")
                return InsertSourceKind.DynSQL;

            return InsertSourceKind.Values;
        }
    } //class InsertStatement
} //namespace SelsaRen.Enforce.SqlScript
