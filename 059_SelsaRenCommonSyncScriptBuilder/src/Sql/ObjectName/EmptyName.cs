/*
 * Stands for no name at all: Unknown statement and object types, empty strings, and an
 * EvalSimpleNames that returns just this instance. Every EmptyName equals every other, and all
 * share one fixed hash.
 */
using System.Collections.Generic;
using SelsaRen.Common.SyncScriptBuilder.Sql.Expressions;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName
{
    public class EmptyName : IObjectName
    {
        public StatementType StatementType { get; private set; }
        public ObjectType ObjectType { get; private set; }
        public string ObjectName { get; private set; }
        public string FullName { get; private set; }

        public EmptyName()
        {
            StatementType = StatementType.Unknown;
            ObjectType = ObjectType.Unknown;
            ObjectName = string.Empty;
            FullName = string.Empty;
        }

        public IEnumerable<IObjectName> EvalSimpleNames()
        {
            return new IObjectName[] { this };
        }

        public override bool Equals(object other)
        {
            if (other is EmptyName)
                return true;

            // Any other object falls back to reference equality, so it never equals this one.
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            // Constant across instances, consistent with all EmptyNames being equal.
            return typeof(EmptyName).GetHashCode() ^ 100;
        }
    }
}
