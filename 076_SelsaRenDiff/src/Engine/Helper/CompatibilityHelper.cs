/*
 * Answers, from fixed lists, whether an object class or a DDL event type may be scripted for a
 * target. Two switch-based checks over SqlObjClass cover the two Azure targets, and a third checks
 * event type names against a script compatibility level. The methods share no state and can be
 * called in any order.
 */
using SelsaRen.Common.Scripting;
using System;

namespace SelsaRen.Diff.Engine.Helper
{
    public static class CompatibilityHelper
    {
        #region Public methods
        #region Classes and types

        /// <summary>
        /// Returns true only for the eleven classes listed; every other value falls through to
        /// false, including any value added to the enum later.
        /// </summary>
        public static bool IsTypeAzureCompatible(SqlObjClass objClass)
        {
            switch (objClass)
            {
                case SqlObjClass.Tables:
                case SqlObjClass.Views:
                case SqlObjClass.Procedures:
                case SqlObjClass.Functions:
                case SqlObjClass.DefaultValues:
                case SqlObjClass.UserDefinedTypes:
                case SqlObjClass.DataTypes:
                case SqlObjClass.TableTypes:
                case SqlObjClass.Assemblies:
                case SqlObjClass.Schemas:
                case SqlObjClass.Roles:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts the same eleven classes as IsTypeAzureCompatible plus fourteen more, so any
        /// class that passes that check also passes this one.
        /// </summary>
        public static bool IsTypeAzureV12Compatible(SqlObjClass objClass)
        {
            switch (objClass)
            {
                case SqlObjClass.Tables:
                case SqlObjClass.Views:
                case SqlObjClass.Procedures:
                case SqlObjClass.Functions:
                case SqlObjClass.DefaultValues:
                case SqlObjClass.UserDefinedTypes:
                case SqlObjClass.DataTypes:
                case SqlObjClass.TableTypes:
                case SqlObjClass.Assemblies:
                case SqlObjClass.Schemas:
                case SqlObjClass.Roles:
                case SqlObjClass.Triggers:
                case SqlObjClass.XmlSchemaCollection:
                case SqlObjClass.DdlTriggers:
                case SqlObjClass.ExternalDataSources:
                case SqlObjClass.ExternalFileFormats:
                case SqlObjClass.SearchPropertyLists:
                case SqlObjClass.ExternalTables:
                case SqlObjClass.Sequences:
                case SqlObjClass.Synonyms:
                case SqlObjClass.FullTextCatalogs:
                case SqlObjClass.FullTextStoplists:
                case SqlObjClass.PartitionFunctions:
                case SqlObjClass.PartitionSchemes:
                case SqlObjClass.SecurityPolicies:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Rejects an event only when its name matches a listed name and scl is below the level
        /// that guards that group. String.Compare here is case-sensitive, so a name that differs
        /// only in case is not matched and the event passes.
        /// </summary>
        public static bool IsEventTypeCompatible(Sql2005EventType eventType, ScriptCompatibilityLevel scl)
        {
            if (scl < ScriptCompatibilityLevel.Sql2012)
            {
                if (String.Compare(eventType.Name, "CREATE_SEARCH_PROPERTY_LIST") == 0
                    || String.Compare(eventType.Name, "ALTER_SEARCH_PROPERTY_LIST") == 0
                    || String.Compare(eventType.Name, "DROP_SEARCH_PROPERTY_LIST") == 0
                    || String.Compare(eventType.Name, "CREATE_SEQUENCE") == 0
                    || String.Compare(eventType.Name, "ALTER_SEQUENCE") == 0
                    || String.Compare(eventType.Name, "DROP_SEQUENCE") == 0)
                    return false;
            }

            // Runs independently of the block above. For example, CREATE_SEQUENCE at Sql2012 skips
            // the first block, matches none of the audit names here, and the method returns true.
            if (scl < ScriptCompatibilityLevel.Sql2014)
            {
                if (String.Compare(eventType.Name, "CREATE_AUDIT") == 0
                    || String.Compare(eventType.Name, "DROP_AUDIT") == 0
                    || String.Compare(eventType.Name, "ALTER_AUDIT") == 0)
                    return false;
            }

            return true;
        }

        #endregion
        #endregion
    }
}
