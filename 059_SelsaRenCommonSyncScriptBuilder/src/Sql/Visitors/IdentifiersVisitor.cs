/*
 * Collects every Identifier node reached while a T-SQL fragment accepts this visitor, in visit
 * order, into one list that keeps growing with each further use.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Visitors
{
    using System.Collections.Generic;

    internal class IdentifiersVisitor : TSqlFragmentVisitor
    {
        public IList<Identifier> Identifiers { get; private set; }

        public IdentifiersVisitor()
        {
            Identifiers = new List<Identifier>();
        }

        public override void Visit(Identifier identifier)
        {
            Identifiers.Add(identifier);
        }
    }
}
