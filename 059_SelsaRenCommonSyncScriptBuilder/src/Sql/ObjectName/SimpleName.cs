/*
 * A name with no level check. The full name reads "[type] for name", equality and hashing use the
 * bare name alone, and EvalSimpleNames returns this same instance once per type flag rather than
 * single-type copies.
 */
using SelsaRen.Common.SyncScriptBuilder.Sql.Expressions;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName
{
    public class SimpleName : BaseObjectName
    {
        public SimpleName(StatementType statementType, ObjectType objectType, string objectName) : base(statementType, objectType, objectName)
        {
            FullName = GetFullName(objectType, ObjectName);
        }

        protected override string GetFullNameWithoutType()
        {
            return ObjectName;
        }

        protected override IObjectName CreateSimpleObjectFromCurrent(ObjectType objectType)
        {
            return this;
        }

        private static string GetFullName(ObjectType objectType, string objectName)
        {
            return string.Format("{0} for {1}", GetNamePart(objectType), objectName);
        }
    }
}
