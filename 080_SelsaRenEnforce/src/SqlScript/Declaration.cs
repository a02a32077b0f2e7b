/*
 * Collects the variables of a DECLARE statement: the constructor wraps each declare_body element
 * found below the statement node in a Variable linked back to this statement.
 */
using System.Collections.Generic;
using System.Xml;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{
    public sealed class Declaration : Statement
    {
        public readonly IReadOnlyCollection<Variable> Variables = new List<Variable>();

        public Declaration(StatementBuilder builder) : base(builder)
        {
            builder.stick.ForEachSubStick(@".//declare_body", delegate(XmlElement el) { ((List<Variable>) Variables).Add(new Variable(this, el)); });

        } //ctor
    } //class Declaration
} //namespace SelsaRen.Enforce.SqlScript
