/*
 * Adds the parameter list to parametrized module statements, numbering each parameter in match
 * order from 1.
 */
using System.Collections.Generic;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{
    public abstract class CreateParametrizedModuleStatement : CreateModuleStatement
    {
        protected CreateParametrizedModuleStatement(StatementBuilder builder) : base(builder)
        {
        }

        public IReadOnlyCollection<ParameterClause> Parameters => LazyLoadedParameters();

        private IReadOnlyCollection<ParameterClause> LazyLoadedParameters()
        {
            var lst = new List<ParameterClause>();
            // The predicate keeps only parameter nodes that contain no nested parameter node, so
            // nested grammar elements yield each parameter once, at its innermost node.
            var path_to_param_def = "./" + el_specific_part_name + "_parameters//" + el_specific_part_name + "_parameter" +
                                    "[not (.//" + el_specific_part_name + "_parameter)]";

            var cnt = 1;
            Stick.ForEachSubStick(path_to_param_def, param_stick => lst.Add(new ParameterClause(this, param_stick, cnt++)));

            return lst;
        }
    }
}
