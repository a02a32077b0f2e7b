/*
 * Holds integer codes for the native column data types, and a delegate that turns a DateTime into
 * a string. Code in the same assembly can compare a column's type number against these constants
 * instead of using raw literals.
 */
using System;

namespace SelsaRen.DataDiff.Engine.Data
{
    /// <summary>
    /// Type-specific date formatting: a method takes one DateTime and returns its text form,
    /// letting each date type use its own format.
    /// </summary>
    internal delegate string FormatDateTimeSpecific(DateTime dt);

    /// <summary>
    /// Every value here is distinct, so the constants can be used as case labels in one switch.
    /// None of them equals 128, 129 or 130, the codes in UserTypeId.
    /// </summary>
    static class NativeTypeId
    {
        public const int Bigint = 127;
        public const int Binary = 173;
        public const int Bit = 104;
        public const int Char = 175;
        /// <summary>
        /// Clr (240), Nchar (239) and Xml (241) are neighbouring codes, so any range check over
        /// these numbers must list them one by one.
        /// </summary>
        public const int Clr = 240;
        public const int Date = 40;
        public const int Datetime = 61;
        public const int Datetime2 = 42;
        public const int Datetimeoffset = 43;
        public const int Decimal = 106;
        public const int Float = 62;
        public const int Image = 34;
        public const int Int = 56;
        public const int Money = 60;
        public const int Nchar = 239;
        public const int Ntext = 99;
        public const int Numeric = 108;
        public const int Nvarchar = 231;
        public const int Real = 59;
        public const int Smalldatetime = 58;
        public const int Smallint = 52;
        public const int Smallmoney = 122;
        public const int SqlVariant = 98;
        public const int Text = 35;
        public const int Time = 41;
        public const int Timestamp = 189;
        public const int Tinyint = 48;
        public const int Uniqueidentifier = 36;
        public const int Varbinary = 165;
        public const int Varchar = 167;
        public const int Xml = 241;
    }
}
