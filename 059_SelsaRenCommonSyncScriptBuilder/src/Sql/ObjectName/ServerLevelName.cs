/*
 * Names a server-level object by its bare name. The full name is the bracketed type, a dot and the
 * name, e.g. "[SqlServerLogin].app", while equality and hashing use only the name.
 */
using System;
using SelsaRen.Common.SyncScriptBuilder.Properties;
using SelsaRen.Common.SyncScriptBuilder.Sql.Expressions;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName
{
    public class ServerLevelName : BaseObjectName
    {
        public ServerLevelName(StatementType statementType, ObjectType objectType, string objectName) : base(statementType, objectType, objectName)
        {
            // Passes when any flag is server-level, e.g. Database, which the database-level check
            // refuses.
            if (!ObjectLevelControl.IsServerLevel(objectType))
                throw new ArgumentException(string.Format("{0}: {1}", Resources.This_type_of_object_can_not_have_server_level_name, objectType), "objectType");

            FullName = GetFullName(ObjectType, ObjectName);
        }

        public static string GetFullName(ObjectType objectType, string objectName)
        {
            if (!ObjectLevelControl.IsServerLevel(objectType))
                throw new ArgumentException(string.Format("{0}: {1}", Resources.This_type_of_object_can_not_have_server_level_name, objectType), "objectType");

            return string.Join(NAME_PARTS_SPLITTER, GetNamePart(objectType), GetFullNameWithoutType(objectName));
        }

        protected override string GetFullNameWithoutType()
        {
            return GetFullNameWithoutType(ObjectName);
        }

        protected override IObjectName CreateSimpleObjectFromCurrent(ObjectType objectType)
        {
            // The requested type must share a flag with this name's type, as the flags from
            // EvalSimpleNames do.
            if ((objectType & ObjectType) == 0)
                throw new ArgumentException(Resources.This_type_of_object_cannot_be_created_from_current, "objectType");

            return new ServerLevelName(StatementType, objectType, ObjectName);
        }

        private static string GetFullNameWithoutType(string objectName)
        {
            // With no container above it, the typeless name is the object name itself.
            return objectName;
        }
    }
}
