/*
 * Pairs each member with a SQL type string held in a System.ComponentModel Description attribute,
 * which also carries a fixed size or precision where the type takes one.
 */
using System.ComponentModel;

namespace SelsaRen.Common.DependencyExplorer.Model.Types
{
    public enum SqlDataTypes
    {
        [Description("BigInt")] BigInt,
        [Description("Binary(50)")] Binary,
        [Description("Bit")] Bit,
        [Description("Char(10)")] Char,
        [Description("Date")] Date,
        [Description("DateTime")] DateTime,
        [Description("DateTime2(7)")] DateTime2,
        [Description("DateTimeOffset(7)")] DateTimeOffset,
        /// <summary>
        /// The text fixes precision 18 and scale 10 here, while Numeric below uses scale 0.
        /// </summary>
        [Description("Decimal(18,10)")] Decimal,
        [Description("Float")] Float,
        [Description("Geography")] Geography,
        [Description("Geometry")] Geometry,
        [Description("HierarchyId")] HierarchyId,
        [Description("Image")] Image,
        [Description("Int")] Int,
        [Description("Money")] Money,
        [Description("NChar(10)")] NChar,
        [Description("NText")] NText,
        [Description("Numeric(18,0)")] Numeric,
        /// <summary>
        /// The size is fixed per member, so NVarChar always maps to 50 and MAX needs its own
        /// member.
        /// </summary>
        [Description("NVarChar(50)")] NVarChar,
        [Description("NVarChar(MAX)")] NVarCharMax,
        [Description("Real")] Real,
        [Description("SmallDateTime")] SmallDateTime,
        [Description("SmallInt")] SmallInt,
        [Description("SmallMoney")] SmallMoney,
        /// <summary>
        /// The underscore in the member name matches the attribute text.
        /// </summary>
        [Description("Sql_Variant")] Sql_Variant,
        [Description("Text")] Text,
        [Description("Time(7)")] Time,
        [Description("TimeStamp")] TimeStamp,
        [Description("TinyInt")] TinyInt,
        [Description("UniqueIdentifier")] UniqueIdentifier,
        [Description("VarBinary(50)")] VarBinary,
        [Description("VarBinary(MAX)")] VarBinaryMax,
        [Description("VarChar(50)")] VarChar,
        [Description("VarChar(MAX)")] VarCharMax,
        [Description("Xml")] Xml
    }
}
