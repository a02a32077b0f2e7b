using System;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.GrammarParser
{
    /// <summary>
    /// Lexer transition: a character found in the set at CharSetIndex moves to the DFA state at
    /// TargetIndex. The operators forward to Equals(DfaEdge), so == and Equals always agree.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1067:OverrideEqualsOnOverloadingOperatorEquals")]
    internal struct DfaEdge: IEquatable<DfaEdge>
    {
        /// <summary>
        ///     Gets or sets the index of the character set.
        /// </summary>
        public Int32 CharSetIndex { get; set; }

        /// <summary>
        ///     Gets or sets the index of the target DFA state.
        /// </summary>
        public Int32 TargetIndex { get; set; }

        public static bool operator ==(DfaEdge point1, DfaEdge point2)
        {
            return point1.Equals(point2);
        }

        public static bool operator !=(DfaEdge point1, DfaEdge point2)
        {
            return !point1.Equals(point2);
        }

        /// <summary>
        ///     Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Equal edges get equal hashes, but XOR also collides for swapped pairs such as (2,5)
            // and (5,2), and for any pair whose two indexes are equal.
            return this.TargetIndex ^ this.CharSetIndex;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to the current <see cref="System.Object" />.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with the current
        /// <see cref="System.Object"/>.</param>
        /// <returns><c>true</c> if the specified <see cref="System.Object"/> is equal to the current
        /// <see cref="System.Object"/>; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            if (!(obj is DfaEdge))
                return false;
            return Equals((DfaEdge)obj);
        }

        /// <summary>
        ///     Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        ///     true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        public bool Equals(DfaEdge other)
        {
            // Edges are equal only when both the set index and the target index match.
            if (this.CharSetIndex != other.CharSetIndex)
            {
                return false;
            }
            if (this.TargetIndex != other.TargetIndex)
            {
                return false;
            }
            return true;
        }
    }
}
