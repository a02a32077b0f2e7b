using SelsaRen.Enforce.SqlMetaData;
using SelsaRen.Enforce.SqlServer;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;

namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// A class that represents a Data Manipulation Language (DML) statement in a SQL batch. The following statement types are defined as DML: SELECT, INSERT, UPDATE, DELETE, BULK INSERT
    /// </summary>
    public abstract class DMLStatement : Statement
    {
        /// <summary>
        /// The From clause of the DML statement
        /// </summary>
        public FromClause FromClause => LazyLoadedFormClause();

        /// <summary>
        /// Determines if the DML statement contains JOINs
        /// </summary>
        public bool HasJoins => FromClause != null && FromClause.HasJoins;

        /// <summary>
        /// Collection of tables JOINed in the DML statement
        /// </summary>
        public IReadOnlyCollection<JoinClause> Joins
        {
            get
            {
                // Without a FROM clause an empty list is returned, so callers never receive null
                // and can enumerate directly.
                if (FromClause != null)
                    return FromClause.Joins;
                return new List<JoinClause>();
            }
        }


        /// <summary>
        /// Collection of subqueries defined in the DML statement
        /// </summary>
        public IReadOnlyCollection<SubQuery> SubQueries => LazyLoadedSubqueries();

        /// <summary>
        /// Collection of tables directly used in the DML statement (without any join)
        /// </summary>
        public IReadOnlyCollection<TableSource> TablesList
        {
            get
            {
                // Without a FROM clause an empty list is returned, so callers never receive null.
                if (FromClause != null)
                    return FromClause.TablesList;
                return new List<TableSource>();
            }
        }


        /// <summary>
        /// The Where clause of the DML statement
        /// </summary>
        public WhereClause WhereClause => LazyLoadedWhereClause();

        protected DMLStatement(StatementBuilder builder)
            : base(builder)
        {
        }

        /// <summary>
        /// Not cached: every access to FromClause runs the XPath query again and builds a new
        /// FromClause, so two reads give two different instances.
        /// </summary>
        FromClause LazyLoadedFormClause()
        {
            // Both the SELECT form and the UPDATE/DELETE form are accepted; SingleStick yields
            // null when neither matches, and the property then returns null.
            XmlElement stick = Stick.SingleStick("./query_specification/from_clause_opt | ./update_from_where_clause");
            if (stick != null)
                return new FromClause(this, stick);

            return null;
        }

        IReadOnlyCollection<SubQuery> LazyLoadedSubqueries()
        {
            // A cloned builder is used so that changing parent, scope and stick here leaves this
            // statement's own builder untouched.
            StatementBuilder select_builder = CloneBuilder();
            select_builder.parent = this;
            select_builder.scope = SqlObjectTypeScope.SelectStatement;

            List<SubQuery> lst = new List<SubQuery>();

            // The descendant axis also finds nested selects, so a subquery inside a subquery
            // appears in this same flat list.
            Stick.ForEachSubStick(".//select_statement",
                stick => { select_builder.stick = stick; lst.Add(new SubQuery(select_builder)); });

            return lst;
        }

        WhereClause LazyLoadedWhereClause()
        {
            // For UPDATE the search condition sits under update_from_where_clause, the same
            // element FromClause uses, so both clauses can wrap one subtree.
            XmlElement stick = Stick.SingleStick("./query_specification/where_clause_opt | ./update_from_where_clause/all_search_condition");
            if (stick != null)
                return new WhereClause(this, stick);

            return null;
        }
    }

    /// <summary>
    /// A class that represents an EXEC[UTE] statement in a SQL batch
    /// </summary>
    public class ExecStatement : Statement
    {
        /// <summary>
        /// Determines the mode used to specify the values of parameters sent to the procedure in the procedure call: using names for each parameter (named mode) or only with their values (nameless mode).
        /// </summary>
        public ProcedureCallMode ProcedureCallMode { get; protected set; }

        /// <summary>
        /// The mode that is used to run the statement
        /// </summary>
        public readonly ExecuteMode ExecuteMode;

        /// <summary>
        /// Determines if the statement runs a procedure
        /// </summary>
        public bool IsCallProcedure => Procedure != null;

        /// <summary>
        /// The names of procedure parameters sent to the procedure in the procedure call
        /// </summary>
        public string[] ParametersExpressions => parameters_expressions.ToArray();

        /// <summary>
        /// The values of procedure parameters sent to the procedure in the procedure call
        /// </summary>
        public string[] ParametersValues => parameters_vals.ToArray();

        /// <summary>
        /// The name of a procedure that is run by the statement
        /// </summary>
        public string Procedure { get; protected set; }

        List<string> parameters_expressions = new List<string>();
        List<string> parameters_vals = new List<string>();

        public ExecStatement(StatementBuilder builder)
            : base(builder)
        {
            // Only the procedure-call form is recognised; for any other EXEC form Procedure stays
            // null and ExecuteMode keeps its default.
            XmlElement execute_procedure_stick = builder.stick["execute_statement_as_procedure"];
            if (execute_procedure_stick != null)
            {
                XmlElement procedure_name_stick = execute_procedure_stick.SingleStick(".//object_name");
                if (procedure_name_stick != null)
                {
                    // The name text is kept exactly as written, including any brackets or owner
                    // prefix.
                    Procedure = procedure_name_stick.Attributes["text"].Value;
                    ExecuteMode = ExecuteMode.Procedure;

                    XmlElement[] params_stick_lst = execute_procedure_stick.SubSticks(".//execute_parameter");
                    foreach (XmlElement param_stick in params_stick_lst)
                    {
                        // Any parameter at all moves the mode out of NotDefined; with no
                        // parameters it stays NotDefined.
                        if (ProcedureCallMode == ProcedureCallMode.NoParameters)
                            ProcedureCallMode = ProcedureCallMode.NamelessParameters;

                        string param_expr_text = param_stick.Text();
                        parameters_expressions.Add(param_expr_text);

                        // Text of the value part alone; when the parser finds no such part the
                        // whole parameter text is used, so both lists always grow together.
                        string param_text = param_stick.Text("all_expression_except_select");
                        if (param_text == "")
                            param_text = param_expr_text;
                        parameters_vals.Add(param_text);
                        // A name prefix is detected when the full text ends with the value but
                        // differs from it, e.g. "@id = 5" against "5". Once NamedParameters is set
                        // it is never reset, so one named parameter makes the whole call named.
                        if (ProcedureCallMode != ProcedureCallMode.NamedParameters && param_expr_text != param_text && param_expr_text.EndsWith(param_text))
                            ProcedureCallMode = ProcedureCallMode.NamedParameters;
                    }
                }
            }
        }
    }

    /// <summary>
    /// A class that represents a statement which is involved in image (text or blob column data) maipulation operation
    /// </summary>
    public abstract class ImageOperationStatement : DMLStatement
    {
        /// <summary>
        /// The name of the table containing image column data which is manipulated by either READTEXT, UPDATETEXT or WRITETEXT statement
        /// </summary>
        public string TableName => Stick.Text("./object_name");

        protected ImageOperationStatement(StatementBuilder builder)
            : base(builder)
        {
        }
    }
}
