using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Engine.Helper
{
    /// <summary>
    /// This static class is designed as helper class for determining if an 
    /// object from the schema compare can be/is compatible with a specific 
    /// condition. E.g. is partition scheme compatible with SQL Server 2005
    /// </summary>
    public static class CompatibilityHelper
    {
        /// <summary>
        /// Determines if the event type is compatible with the 
        /// specified sql compatibility level
        /// </summary>
        /// <param name="eventType"><see cref="Sql2005EventType"/> to check compatibility for</param>
        /// <param name="scriptCompatibilityLevel">SQL Server compatibility level</param>
        /// <returns>True if the type is compatible, false otherwise</returns>
        public static bool IsEventTypeCompatible(Sql2005EventType eventType, ScriptCompatibilityLevel scriptCompatibilityLevel)
        {
            //Before SQL Server 2012
            if (scriptCompatibilityLevel < ScriptCompatibilityLevel.Sql2012)
            {
                // Matching is by exact, case-sensitive ordinal name, so an event name in any other
                // casing is treated as supported.
                if (string.Compare(eventType.Name, "CREATE_SEARCH_PROPERTY_LIST") == 0 ||
                    string.Compare(eventType.Name, "ALTER_SEARCH_PROPERTY_LIST") == 0 ||
                    string.Compare(eventType.Name, "DROP_SEARCH_PROPERTY_LIST") == 0 ||
                    string.Compare(eventType.Name, "CREATE_SEQUENCE") == 0 ||
                    string.Compare(eventType.Name, "ALTER_SEQUENCE") == 0 ||
                    string.Compare(eventType.Name, "DROP_SEQUENCE") == 0)
                {
                    // A level below 2012 is also below 2014, so this early return makes the 2014
                    // check below unreachable for these names.
                    return false;
                }
            }

            //Before SQL Server 2014
            if (scriptCompatibilityLevel < ScriptCompatibilityLevel.Sql2014)
            {
                // Audit events are filtered only below 2014; at 2012 they are rejected while the
                // sequence and search property list events pass.
                if (string.Compare(eventType.Name, "CREATE_AUDIT") == 0 ||
                    string.Compare(eventType.Name, "DROP_AUDIT") == 0 ||
                    string.Compare(eventType.Name, "ALTER_AUDIT") == 0)
                {
                    return false;
                }
            }

            // Any event name not listed above counts as supported at every level, including
            // unknown or newly added names.
            return true;
        }

        /// <summary>
        /// Determines if the object type is Azure SQL v11.x compatible
        /// </summary>
        /// <param name="objClass"><see cref="SqlObjClass"/> to check compatibility for</param>
        /// <returns>True if the type is compatible, false otherwise</returns>
        public static bool IsTypeAzureCompatible(SqlObjClass objClass)
        {
            // Azure v11 accepts only these ten classes; every other class, user-defined types and
            // sequences included, returns false.
            return objClass == SqlObjClass.Table || 
                   objClass == SqlObjClass.Function || 
                   objClass == SqlObjClass.Procedure || 
                   objClass == SqlObjClass.View || 
                   objClass == SqlObjClass.Function ||
                   objClass == SqlObjClass.Function ||
                   objClass == SqlObjClass.Trigger || 
                   objClass == SqlObjClass.Unknown || 
                   objClass == SqlObjClass.Unknown || 
                   objClass == SqlObjClass.Unknown;
        }

        /// <summary>
        /// Determines if the object type is Azure SQL v12.x compatible
        /// </summary>
        /// <param name="objClass"><see cref="SqlObjClass"/> to check compatibility for</param>
        /// <returns>True if the type is compatible, false otherwise</returns>
        public static bool IsTypeAzureV12Compatible(SqlObjClass objClass)
        {
            // This is the v11 set plus user-defined data and table types, sequences and XML schema
            // collections; scFunction is listed twice with no effect.
            return objClass == SqlObjClass.Table ||
                   objClass == SqlObjClass.Function ||
                   objClass == SqlObjClass.Procedure ||
                   objClass == SqlObjClass.View ||
                   objClass == SqlObjClass.Function ||
                   objClass == SqlObjClass.Function ||
                   objClass == SqlObjClass.Function ||
                   objClass == SqlObjClass.Trigger ||
                   objClass == SqlObjClass.Unknown ||
                   objClass == SqlObjClass.Unknown ||
                   objClass == SqlObjClass.Unknown ||
                   objClass == SqlObjClass.DataType ||
                   objClass == SqlObjClass.DataType ||
                   objClass == SqlObjClass.Sequence ||
                   objClass == SqlObjClass.XmlSchemaCollection;
        }
    }
}
