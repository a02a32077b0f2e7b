/*
 * Adds to the statement holder the variables of all its declaration statements, gathered once and
 * cached in a list.
 */
using SelsaRen.Enforce.SqlMetaData;
using System.Collections.Generic;

namespace SelsaRen.Enforce.SqlScript
{
    public class Module : StatementsHolder
    {
        private List<Variable> declaredVariables;

        public IReadOnlyCollection<Variable> Variables => LazyLoadedVariables();

        internal Module(StatementBuilder builder) : base(builder)
        { }

        private List<Variable> LazyLoadedVariables()
        {
            if (declaredVariables == null)
            {
                declaredVariables = new List<Variable>();
                // Variables are appended declaration by declaration, in the order the statements
                // are stored; later calls return the same list without rebuilding it.
                Declarations.ForEach(decl => decl.Variables.ForEach(vr => declaredVariables.Add(vr)));
            }
            return declaredVariables;
        }
    }
}
