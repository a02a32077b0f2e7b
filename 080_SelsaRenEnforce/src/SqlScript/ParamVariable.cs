using SelsaRen.Enforce.SqlMetaData;
using System.Collections.Generic;
using System.Xml;

namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// A class that represents a declared variable in a SQL batch
    /// </summary>
    public abstract class ParamVariable : StatementsPart
    {
        public abstract bool Inited { get; }

        /// <summary>
        /// Collection of statements where the variable is used
        /// </summary>
        public IReadOnlyCollection<Statement> Appearances => CalcAppearances();

        Statement assignVarExpr;
        /// <summary>
        /// Statement that initialize the variable (could be the same statement where declare is executed but also could be some other statement, if that variable appears within scope of that statement)
        /// </summary>
        public Statement Assignment => CalcAssignment();

        /// <summary>
        /// The initial value of the variable
        /// </summary>
        public string InitValue
        {
            get
            {
                XmlElement constant_stick = Stick.SingleStick(".//constant");
                if (constant_stick == null)
                    return null;

                return constant_stick.Text();
            }
        }

        /// <summary>
        /// The name of the variable
        /// </summary>
        public string Name => Stick.Text().Word();


        /// <summary>
        /// SQL type of the variable
        /// </summary>
        public TypeInfo Type => LazyLoadedType();


        internal ParamVariable(Statement Statement, XmlElement stick)
           : base(stick, Statement)
        {
        }

        List<Statement> lstAppearances;
        protected virtual List<Statement> CalcAppearances()
        {
            // Computed once and cached, so statements added to the batch later are not seen.
            if (lstAppearances == null)
            {
                lstAppearances = new List<Statement>();
                foreach (Statement stmt in Batch.Statements)
                    if (stmt is DMLStatement || stmt is ConditionalStatement)
                        stmt.ToString().ForEachWord(wrd => { if (Name.IsEqual(wrd) && !lstAppearances.Contains(stmt)) lstAppearances.Add(stmt); });
            }
            return lstAppearances;
        }

        protected virtual Statement CalcAssignment()
        {
            if (assignVarExpr == null)
            {
                // An initialised declaration counts as its own assignment. Otherwise the first
                // assign expression in batch order that names the variable wins.
                if (Inited)
                    assignVarExpr = Statement;
                else
                    foreach (AssignVarExpr expr in Batch.AssignVarExpressions)
                    {
                        foreach (string varName in expr.VariableNames)
                            if (Name.IsEqual(varName))
                            {
                                assignVarExpr = expr;
                                // This break only leaves the name loop; the check after it ends
                                // the outer loop as well.
                                break;
                            }
                        // A null result is not cached, so each call repeats the search until a
                        // match is found.
                        if (assignVarExpr != null)
                            break;
                    }
            }

            return assignVarExpr;
        }

        TypeInfo LazyLoadedType()
        {
            return new TypeInfo(Statement, Stick.SingleStick(".//sql_type"), this);
        }
    }
}
