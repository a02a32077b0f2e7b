/*
 * Represents a log sequence number as three unsigned parts that order lexicographically: Lsn1
 * decides first, then Lsn2, then Lsn3. The relational operators route through
 * ValueComparisonHelper to CompareTo(Lsn), and equality compares all three parts. Parse and
 * ToString share one colon-separated hex form of eight, eight and four digits. Parse returns Zero
 * instead of throwing when the input is malformed.
 */
namespace SelsaRen.Engine
{
	using System;
	using System.Globalization;

	using SelsaRen.Common;


	/// <summary>
    /// Transaction log record logical sequence number
    /// </summary>
    [Serializable]
    public struct Lsn : IEquatable<Lsn>, IComparable<Lsn>, IComparable
    {
        #region Constants...
        /// <summary>
        /// These are the values CompareTo(Lsn) returns, and the helper operators test only their
        /// sign.
        /// </summary>
        private const int THIS_IS_LESS_THAN_RHS_RETURN_VALUE = -1;
        private const int THIS_IS_EQUAL_TO_RHS_RETURN_VALUE = 0;
        private const int THIS_IS_GREATER_THAN_RHS_RETURN_VALUE = 1;

        /// <summary>
        /// For example, Lsn(0x1A, 0x2B, 0x3) formats as 0000001A:0000002B:0003, with uppercase hex
        /// padded with zeros.
        /// </summary>
        private const string LSN_FORMAT = "{0:X8}:{1:X8}:{2:X4}";
        #endregion

        #region Construction...
        /// <summary>
        /// Copy constructor
        /// </summary>
        public Lsn(Lsn rhs)
        {
            Lsn1 = rhs.Lsn1;
            Lsn2 = rhs.Lsn2;
            Lsn3 = rhs.Lsn3;
        }


        /// <summary>
        /// Any values are accepted, and the ushort type limits Lsn3 to 0 through 65535.
        /// </summary>
        public Lsn(uint lsn1, uint lsn2, ushort lsn3)
        {
            Lsn1 = lsn1;
            Lsn2 = lsn2;
            Lsn3 = lsn3;
        }

        /// <summary>
        /// Lsn with all zero bytes
        /// </summary>
        public static Lsn Zero { get { return new Lsn(0,0,0); } }

        /// <summary>
        /// Indicates whether the lsn is set to Zero
        /// </summary>
        public bool IsZero { get { return (this.Lsn1 == 0 && this.Lsn2 == 0 && this.Lsn3 == 0); } }
        #endregion


        #region Fields...
        /// <summary>
        /// These are read-only auto-properties on a struct, so default(Lsn) has all parts zero and
        /// equals Zero.
        /// </summary>
        public ushort Lsn3 { get; }

        public uint Lsn1 { get; }

        public uint Lsn2 { get; }
        #endregion


        #region Operators...
        /// <summary>
        /// Operator implementation of inequality
        /// </summary>
        public static bool operator !=(Lsn first, Lsn second)
        {
            // Defined through == so the two operators cannot disagree.
            return !(first == second);
        }


        /// <summary>
        /// Operator implementation of equality
        /// </summary>
        public static bool operator ==(Lsn first, Lsn second)
        {
            return first.Equals(second);
        }


        /// <summary>
        /// Implmenetrs '<' operator
        /// </summary>
        public static bool operator <(Lsn first, Lsn second)
        {
            // Passes first as IComparable<Lsn> and ends in CompareTo(Lsn). For example, Lsn(1,0,0)
            // < Lsn(1,0,5) is true because only Lsn3 differs.
            return ValueComparisonHelper.OperatorLessThan<Lsn>(first, second);
        }


        /// <summary>
        /// Implementrs '<=' operator
        /// </summary>
        public static bool operator <=(Lsn first, Lsn second)
        {
            return ValueComparisonHelper.OperatorLessThanOrEqualTo<Lsn>(first, second);
        }


        /// <summary>
        /// Implmenetrs '>' operator
        /// </summary>
        public static bool operator >(Lsn first, Lsn second)
        {
            return ValueComparisonHelper.OperatorGreaterThan<Lsn>(first, second);
        }


        /// <summary>
        /// Implmenetrs '>=' operator
        /// </summary>
        public static bool operator >=(Lsn first, Lsn second)
        {
            return ValueComparisonHelper.OperatorGreaterThanOrEqualTo<Lsn>(first, second);
        }
        #endregion


        #region Initialization and creation helpers by type...
        /// <summary>
        /// Parses a string input for lsn info
        /// </summary>
        /// <param name="input">Input string to parse</param>
        public static Lsn Parse(string input)
        {
            // A null input throws from Split. For example, "0000001A:0000002B:0003" splits into
            // three hex parts.
            string[] split = input.Split(':');
            if (split.Length != 3)
            {
                // A wrong part count, such as "1:2" or "1:2:3:4", yields Zero rather than an
                // exception.
                return Lsn.Zero;
            }

            uint lsn1;
            uint lsn2;
            ushort lsn3;
            // HexNumber allows surrounding white space but no 0x prefix, so "0x1A" fails. A part
            // beyond its type's range also fails, such as "10000" (65536) for Lsn3; either way the
            // result is Zero.
            if (uint.TryParse(split[0], NumberStyles.HexNumber, null, out lsn1)
                && uint.TryParse(split[1], NumberStyles.HexNumber, null, out lsn2)
                && ushort.TryParse(split[2], NumberStyles.HexNumber, null, out lsn3))
            {
                return new Lsn(lsn1, lsn2, lsn3);
            }
            else
            {
                return Lsn.Zero;
            }
        }
        #endregion


        #region IComparable member support...
        /// <summary>
        /// IComparable specific implementation
        /// </summary>
        public int CompareTo(Lsn other)
        {
            // Compares the most significant part first. For example, (2,0,0) against
            // (1,FFFFFFFF,FFFF) returns 1 as soon as Lsn1 differs, without looking at the later
            // parts.
            if (this.Lsn1 == other.Lsn1)
            {
                if (this.Lsn2 == other.Lsn2)
                {
                    if (this.Lsn3 == other.Lsn3)
                    {
                        return THIS_IS_EQUAL_TO_RHS_RETURN_VALUE;
                    }
                    else if (this.Lsn3 < other.Lsn3)
                    {
                        return THIS_IS_LESS_THAN_RHS_RETURN_VALUE;
                    }
                    else // (this.Lsn3 > other.Lsn3)
                    {
                        return THIS_IS_GREATER_THAN_RHS_RETURN_VALUE;
                    }
                }
                else if (this.Lsn2 < other.Lsn2)
                {
                    return THIS_IS_LESS_THAN_RHS_RETURN_VALUE;
                }
                else // (this.Lsn2 > other.Lsn2)
                {
                    return THIS_IS_GREATER_THAN_RHS_RETURN_VALUE;
                }
            }
            else if (this.Lsn1 < other.Lsn1)
            {
                return THIS_IS_LESS_THAN_RHS_RETURN_VALUE;
            }
            else // (this.Lsn1 > other.Lsn1)
            {
                return THIS_IS_GREATER_THAN_RHS_RETURN_VALUE;
            }
        }


        /// <summary>
        /// IComparable specific implementation
        /// </summary>
        public int CompareTo(object other)
        {
            // A null argument returns 1. An object of another type is ordered by comparing
            // type-name strings instead of throwing.
            return ValueComparisonHelper.CompareTo<Lsn>(this, other);
        }
        #endregion


        #region IEquatable member support...
        /// <summary>
        /// IEquatable<Lsn> support
        /// </summary>
        public override bool Equals(object other)
        {
            // Returns false for null and for any object that is not an Lsn.
            return ValueComparisonHelper.Equals<Lsn>(this, other);
        }

        /// <summary>
        /// IEquatable<Lsn> support
        /// </summary>
        public bool Equals(Lsn other)
        {
            // Must stay consistent with CompareTo, which returns 0 exactly when all three parts
            // match.
            return this.Lsn1 == other.Lsn1 && this.Lsn2 == other.Lsn2 && this.Lsn3 == other.Lsn3;
        }
        #endregion


        #region Overrides...
        /// <summary>
        /// Returns the unique hash code for the object
        /// </summary>
        public override int GetHashCode()
        {
            // Starts from 0 and folds the parts in a fixed order, so equal Lsns always produce
            // equal hash codes, as Equals requires.
            int hashCode = 0;

            Hasher.Combine(ref hashCode, this.Lsn3);
            Hasher.Combine(ref hashCode, this.Lsn2);
            Hasher.Combine(ref hashCode, this.Lsn1);

            return hashCode;
        }


        /// <summary>
        /// String representation of the lsn
        /// </summary>
        public override string ToString()
        {
            return string.Format(LSN_FORMAT, this.Lsn1, this.Lsn2, this.Lsn3);
        }
        #endregion
    }
}
