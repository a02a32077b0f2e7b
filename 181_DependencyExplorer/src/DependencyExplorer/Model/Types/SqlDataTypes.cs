using System.ComponentModel;

namespace DependencyExplorer.Model.Types
{
    /// <summary>
    /// Defines SQL data types
    /// </summary>
    public enum SqlDataTypes
    {
        /// <summary>
        /// BigInt.
        /// </summary>
        [Description("BigInt")]
        BigInt,

        /// <summary>
        /// Binary.
        /// </summary>
        [Description("Binary(50)")]
        Binary,

        /// <summary>
        /// Bit.
        /// </summary>
        [Description("Bit")]
        Bit,

        /// <summary>
        /// Char.
        /// </summary>
        [Description("Char(10)")]
        Char,

        /// <summary>
        /// Date.
        /// </summary>
        [Description("Date")]
        Date,

        /// <summary>
        /// Date time.
        /// </summary>
        [Description("DateTime")]
        DateTime,

        /// <summary>
        /// Date time 2.
        /// </summary>
        [Description("DateTime2(7)")]
        DateTime2,

        /// <summary>
        /// DateTimeOffset.
        /// </summary>
        [Description("DateTimeOffset(7)")]
        DateTimeOffset,

        /// <summary>
        /// Decimal.
        /// </summary>
        [Description("Decimal(18,10)")]
        Decimal,

        /// <summary>
        /// Float.
        /// </summary>
        [Description("Float")]
        Float,

        /// <summary>
        /// Geography.
        /// </summary>
        [Description("Geography")]
        Geography,

        /// <summary>
        /// Geometry.
        /// </summary>
        [Description("Geometry")]
        Geometry,

        /// <summary>
        /// HierarchyId.
        /// </summary>
        [Description("HierarchyId")]
        HierarchyId,

        /// <summary>
        /// Image.
        /// </summary>
        [Description("Image")]
        Image,

        /// <summary>
        /// Int.
        /// </summary>
        [Description("Int")]
        Int,

        /// <summary>
        /// Money.
        /// </summary>
        [Description("Money")]
        Money,

        /// <summary>
        /// Nchar
        /// </summary>
        [Description("NChar(10)")]
        NChar,

        /// <summary>
        /// Ntext.
        /// </summary>
        [Description("NText")]
        NText,

        /// <summary>
        /// Numeric.
        /// </summary>
        [Description("Numeric(18,0)")]
        Numeric,

        /// <summary>
        /// NVarChar.
        /// </summary>
        [Description("NVarChar(50)")]
        NVarChar,

        /// <summary>
        /// NvarCharMax
        /// </summary>
        [Description("NVarChar(MAX)")]
        NVarCharMax,

        /// <summary>
        /// Real.
        /// </summary>
        [Description("Real")]
        Real,

        /// <summary>
        /// SmallDateTime.
        /// </summary>
        [Description("SmallDateTime")]
        SmallDateTime,

        /// <summary>
        /// SmallInt.
        /// </summary>
        [Description("SmallInt")]
        SmallInt,

        /// <summary>
        /// SmallMoney.
        /// </summary>
        [Description("SmallMoney")]
        SmallMoney,

        /// <summary>
        /// SQL Variant.
        /// </summary>
        [Description("Sql_Variant")]
        Sql_Variant,

        /// <summary>
        /// Text.
        /// </summary>
        [Description("Text")]
        Text,

        /// <summary>
        /// Time.
        /// </summary>
        [Description("Time(7)")]
        Time,

        /// <summary>
        /// Timestamp.
        /// </summary>
        [Description("TimeStamp")]
        TimeStamp,

        /// <summary>
        /// Tinyint.
        /// </summary>
        [Description("TinyInt")]
        TinyInt,

        /// <summary>
        /// UniqueIdentifier.
        /// </summary>
        [Description("UniqueIdentifier")]
        UniqueIdentifier,

        /// <summary>
        /// VarBinary.
        /// </summary>
        [Description("VarBinary(50)")]
        VarBinary,

        /// <summary>
        /// VarBinary(MAX).
        /// </summary>
        [Description("VarBinary(MAX)")]
        VarBinaryMax,

        /// <summary>
        /// VarChar.
        /// </summary>
        [Description("VarChar(50)")]
        VarChar,

        /// <summary>
        /// VarChar(MAX).
        /// </summary>
        [Description("VarChar(MAX)")]
        VarCharMax,

        /// <summary>
        /// XML.
        /// </summary>
        [Description("Xml")]
        Xml
    }
}
