/*
 * Defines the enums for chart, table, comparison, title and variable kinds. ChartType and
 * TableType are [Flags] enums with power-of-two members, so they can be combined. ComparisonType,
 * TitleType and VarType are plain sequential enums numbered from zero.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using SelsaRen.Monitor.Reporting.Model.XmlNodes;
using System.Xml.Serialization;
using SelsaRen.Monitor.Shared;

namespace SelsaRen.Monitor.Reporting.Types.XmlTypes
{
    [Flags]
    [Serializable]
    public enum ChartType{
        Line = 1,
        Bar = 2,
        Pie = 4,
        Scatter = 8,
        Drawing = 16,
        Area = 32
    };

    [Flags]
    [Serializable]
    public enum TableType
    {
        [Description("RowHeader")]
        RowHeader = 1,
        [Description("ColumnHeader")]
        ColumnHeader = 2,
        [Description("QueryTable")]
        QueryTable = 4,
        [Description("MetricsTable")]
        MetricsTable = 8,
        [Description("AlertsTable")]
        AlertsTable = 16,
        [Description("ComparisonTable")]
        ComparisonTable = 32,
        /// <summary>
        /// Default is an alias with the same value 1 as RowHeader, so the two cannot be told apart
        /// at run time, and converting 1 to a name may give either.
        /// </summary>
        [Description("RowHeader")]
        Default = RowHeader,
        [Description("Key")]
        Key = 64,
        [Description("MissingIndex")]
        MissingIndex = 128
    }

    public enum ComparisonType
    {
        LessThan = 0,
        EqualTo = 1,
        NotEqualTo = 2,
        GreaterThan = 3
    }

    public enum TitleType {
        Big,
        Medium,
        Small,
        CustomInstance,
        CustomDatabase,
        Subtitle
    }
    
    public enum VarType {
        SqlScalar,
        SqlGeneral,
        Expression,
        StringExpression
    }
}
