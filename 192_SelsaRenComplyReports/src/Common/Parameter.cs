/*
 * Maps each report parameter type to the column it filters on, in a static list and a dictionary
 * keyed by parameter type. Each parameter stores only its two enum values and resolves its column
 * and display name when asked. Name first tries a localized string from ParameterNames, keyed by
 * the parameter type's enum name, and falls back to the column's report name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Reports.Common.Enums;
using SelsaRen.Comply.Reports.Common.Resources;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.Shared.Types;

namespace SelsaRen.Comply.Reports.Common
{
    public class Parameter
    {
        public static List<Parameter> List = new List<Parameter>
                                                 {
                                                     new Parameter { ParameterType = ParameterType.StartTime, ColumnType = ColumnType.StartTime },
                                                     new Parameter { ParameterType = ParameterType.ServerName, ColumnType = ColumnType.ServerName },
                                                     new Parameter { ParameterType = ParameterType.DatabaseName, ColumnType = ColumnType.DatabaseName },
                                                     new Parameter { ParameterType = ParameterType.ObjectSchemaName, ColumnType = ColumnType.SchemaName },
                                                     new Parameter { ParameterType = ParameterType.ObjectName, ColumnType = ColumnType.ObjectName },
                                                     new Parameter { ParameterType = ParameterType.LoginName, ColumnType = ColumnType.LoginName },
                                                     new Parameter { ParameterType = ParameterType.ClientHostName, ColumnType = ColumnType.ClientHostName },
                                                     new Parameter { ParameterType = ParameterType.ApplicationName, ColumnType = ColumnType.ApplicationName },
                                                     new Parameter { ParameterType = ParameterType.TextData, ColumnType = ColumnType.TextData },
                                                     new Parameter { ParameterType = ParameterType.Operation, ColumnType = ColumnType.Operation },
                                                 };

        /// <summary>
        /// Must stay declared after List, because static initializers run in text order and would
        /// otherwise call ToDictionary on null. A duplicate ParameterType in List makes
        /// ToDictionary throw during type initialization. Entries added to List later never appear
        /// here.
        /// </summary>
        public static Dictionary<ParameterType, Parameter> Dictionary =
            List.ToDictionary(p => p.ParameterType, p => p);

        public ParameterType ParameterType { get; set; }

        public ColumnType ColumnType { get; set; }

        public Column Column
        {
            get
            {
                // Looked up on every access and not cached, so it follows whatever Column.Columns
                // holds for ColumnType.
                return Shared.Columns.Column.Columns[ColumnType];
            }
        }

        public string Name
        {
            get
            {
                // The resource key is the enum name: ParameterType.ObjectSchemaName looks up
                // "ObjectSchemaName". ResourceManager.GetString returns null when the key is
                // absent.
                var parameterName = ParameterNames.ResourceManager.GetString(ParameterType.ToString());

                // Covers both a missing key and an empty entry. For example, ObjectSchemaName
                // without an entry takes the name of the SchemaName column.
                if (String.IsNullOrEmpty(parameterName))
                {
                    return Column.NameForReport;
                }

                return parameterName;
            }
        }
    }
}
