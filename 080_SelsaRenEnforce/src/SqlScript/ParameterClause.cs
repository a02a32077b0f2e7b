/*
 * A declared parameter of a procedure or function, numbered by the creating statement. It supplies
 * the base variable logic with the statements that use the parameter and the one that gives it a
 * value, both searched in the owning Module.
 */
using System.Xml;
using System.Collections.Generic;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{
    public class ParameterClause : ParamVariable
    {
        public readonly int ParamNumber;


        internal ParameterClause(CreateParametrizedModuleStatement Statement, XmlElement stick, int num)
            : base(Statement, stick) {
            this.ParamNumber = num;
        }



        public string DefaultValue {
            get {
                // The element name is built from the statement's el_specific_part_name; a value
                // "x" gives the XPath ".//x_parameter_default_value".
                return Stick.Text(@".//" + Statement.el_specific_part_name + "_parameter_default_value");
            }
        }


        /// <summary>
        /// A parameter always counts as initialized.
        /// </summary>
        override public bool Inited {
            get {
                return true;
            }
        }


        public bool IsInputParameter {
            get {
                return ParameterKind == ParameterKind.Input;
            }
        }


        public bool IsOutputParameter {
            get {
                return ParameterKind == ParameterKind.InputOutput;
            }
        }


        public Module Module {
            get {
                return Statement.Module;
            }
        }


        /// <summary>
        /// An OUT or OUTPUT tag gives InputOutput; no tag gives Input.
        /// </summary>
        public ParameterKind ParameterKind {
            get {
                return Stick.Text(@".//out_or_output_tag").IsEqual("out", "output") ? ParameterKind.InputOutput : ParameterKind.Input;
            }
        }


        public CreateParametrizedModuleStatement Statement {
            get {
                return (CreateParametrizedModuleStatement)base.Statement;
            }
        }



        /// <summary>
        /// Keeps, in module order, every DML or conditional statement whose variable names include
        /// this parameter's name, compared case-insensitively.
        /// </summary>
        protected override List<Statement> CalcAppearances() {
            var lst = new List<Statement>();
            foreach (Statement stmt in Module.Statements)
                if (stmt is DMLStatement || stmt is ConditionalStatement)
                    if (stmt.VariableNames.ContainsIgnoreCase(Name))
                        lst.Add(stmt);
            return lst;
        }


        /// <summary>
        /// A non-blank default makes the declaring statement the assignment; otherwise the first
        /// assign expression naming the parameter is returned, or null.
        /// </summary>
        protected override Statement CalcAssignment() {
            if (!string.IsNullOrWhiteSpace(DefaultValue))
                return Statement;
            foreach (var item in Module.AssignVarExpressions)
                foreach (var nm in item.VariableNames)
                    if (Name.IsEqual(nm))
                        return item;
            return null;
        }

    }
}
