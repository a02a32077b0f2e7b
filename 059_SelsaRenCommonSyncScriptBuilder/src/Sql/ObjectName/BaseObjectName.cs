/*
 * Base for object names: keeps the statement type, type flags and object name, while subclasses
 * supply the name without its type part and a factory for single-type copies. The constructor
 * splits the type flags into the enum members they contain, and EvalSimpleNames maps each one to a
 * copy through CreateSimpleObjectFromCurrent. Equality needs the same statement type, overlapping
 * flags and a case-insensitive match of the typeless name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder.Properties;
using SelsaRen.Common.SyncScriptBuilder.Sql.Expressions;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName
{
    public abstract class BaseObjectName : IObjectName
    {
        /// <summary>
        /// Enum members as longs, read once and shared by all instances.
        /// </summary>
        private static long[] m_enumValues;
        private readonly ObjectType[] m_possibleTypes;
        protected const string NAME_PARTS_SPLITTER = ".";

        public StatementType StatementType { get; private set; }
        public ObjectType ObjectType { get; private set; }
        public string ObjectName { get; private set; }
        public string FullName { get; protected set; }


        protected BaseObjectName(StatementType statementType, ObjectType objectType, string objectName)
        {
            StatementType = statementType;
            ObjectType = objectType;
            ObjectName = objectName;

            // Runs before the subclass constructor body, so FullName is still null at this point.
            m_possibleTypes = ExtractObjectTypes(objectType);
        }

        public virtual IEnumerable<IObjectName> EvalSimpleNames()
        {
            return m_possibleTypes
                .Select(CreateSimpleObjectFromCurrent)
                .ToList();
        }

        public override string ToString()
        {
            return FullName;
        }

        public override bool Equals(object obj)
        {
            var objectName = obj as BaseObjectName;

            if (objectName != null)
                return objectName.StatementType == StatementType 
                    && ((objectName.ObjectType & ObjectType) > 0) 
                    && objectName.GetFullNameWithoutType().Equals(GetFullNameWithoutType(), System.StringComparison.InvariantCultureIgnoreCase);

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Leaves the type out, because names with overlapping types can be equal, and hashes
            // the typeless name case-insensitively to match Equals.
            return StatementType.GetHashCode() * 397 ^ StringComparer.InvariantCultureIgnoreCase.GetHashCode(GetFullNameWithoutType());
        }

        protected static string GetNamePart(ObjectType objectType)
        {
            return string.Format("[{0}]", objectType);
        }

        private static ObjectType[] ExtractObjectTypes(ObjectType objectType)
        {
            var result = new List<ObjectType>();
            if (m_enumValues == null)
                m_enumValues = Enum.GetValues(typeof(ObjectType)).Cast<long>().ToArray();

            var typeHasValue = (long)objectType;

            foreach (var enumValue in m_enumValues)
            {
                if ((enumValue & typeHasValue) == 0)
                    continue;
                
                // For a value built from two single-flag members, e.g. Table|View, each member is
                // cleared from typeHasValue and added, and the loop stops once nothing is left.
                typeHasValue ^= enumValue;
                result.Add((ObjectType)enumValue);

                if (typeHasValue == 0)
                    break;
            }

            return result.ToArray();
        }

        protected abstract string GetFullNameWithoutType();
        protected abstract IObjectName CreateSimpleObjectFromCurrent(ObjectType objectType);
    }
}
