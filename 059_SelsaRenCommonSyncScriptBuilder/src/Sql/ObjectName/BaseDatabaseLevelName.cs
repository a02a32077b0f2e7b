/*
 * Adds a database name to BaseObjectName for names that live inside a database. The Equals
 * override repeats the base rule: the same statement type, at least one shared type flag, and
 * typeless full names that are equal ignoring case.
 */
using SelsaRen.Common.SyncScriptBuilder.Sql.Expressions;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName
{
    public abstract class BaseDatabaseLevelName : BaseObjectName, IDatabaseLevelName
    {
        public string Database { get; private set; }

        protected BaseDatabaseLevelName(StatementType statementType, ObjectType objectType, string database, string objectName) : base(statementType, objectType, objectName)
        {
            Database = database;
        }

        public override bool Equals(object obj)
        {
            var objectName = obj as BaseDatabaseLevelName;

            // Flags only need to overlap, so a Table|View name equals a View name with the same
            // typeless name.
            if (objectName != null)
                return objectName.StatementType == StatementType
                       && ((objectName.ObjectType & ObjectType) > 0)
                       && objectName.GetFullNameWithoutType().Equals(GetFullNameWithoutType(), System.StringComparison.InvariantCultureIgnoreCase);

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Equals compares as the base does, so the base hash, which leaves the object type
            // out, is used.
            return base.GetHashCode();
        }
    }
}
