namespace SelsaRen.Common.GrammarParser
{
    #region Using directives

    using System;

    #endregion

    #region Structure DfaEdge
    /// <summary>
    /// Represents a DFA Edge.
    /// </summary>
    internal struct DfaEdge : IEquatable<DfaEdge>
    {
        /// <summary>
        /// Gets the index of the character.
        /// </summary>
        /// <value>The index of the character.</value>
        public int CharSetIndex
        {
            get
            {
                return m_charSetIndex;
            }

            set
            {
                m_charSetIndex = value;
            }
        }

        /// <summary>
        /// Gets the index of the target.
        /// </summary>
        /// <value>The index of the target.</value>
        public int TargetIndex
        {
            get
            {
                return m_targetIndex;
            }

            set
            {
                m_targetIndex = value;
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="DfaEdge" /> has the same members as the current 
        /// <see cref="DfaEdge" />.
        /// </summary>
        /// <param name="point1">The <see cref="DfaEdge" /> to compare to the current <see cref="DfaEdge" />.</param>
        /// <param name="point2"></param>
        /// <returns>
        /// 	<see langword="true" /> if the specified <see cref="object" /> is equal to the current
        /// <see cref="DfaEdge" />; otherwise, <see langword="false" />.
        /// </returns>
        public static bool operator ==(DfaEdge point1, DfaEdge point2)
        {
            return point1.Equals(point2);
        }

        /// <summary>
        /// Determines whether the specified <see cref="DfaEdge" /> has the same members as the current 
        /// <see cref="DfaEdge" />.
        /// </summary>
        /// <param name="point1">The <see cref="DfaEdge" /> to compare to the current <see cref="DfaEdge" />.</param>
        /// <param name="point2"></param>
        /// <returns>
        /// 	<see langword="false" /> if the specified <see cref="DfaEdge" /> is equal to the current
        /// <see cref="DfaEdge" />; otherwise, <see langword="true" />.
        /// </returns>
        public static bool operator !=(DfaEdge point1, DfaEdge point2)
        {
            return !point1.Equals(point2);
        }

        /// <summary>
        /// Serves as a hash function for a particular type, suitable for use in hashing
        /// algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // XOR of the two indexes. Equal edges always hash equal, but swapped pairs such as
            // (3,5) and (5,3) also share a hash.
            return m_targetIndex ^ m_charSetIndex;
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current
        /// <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare
        /// with the current <see cref="T:System.Object"/>.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="T:System.Object"/> is equal to the current
        /// <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Anything that is not a DfaEdge, including null, is unequal.
            if (obj is DfaEdge == false)
            {
                return false;
            }

            return Equals((DfaEdge)obj);
        }

        /// <summary>
        /// Determines whether the specified <see cref="DfaEdge" /> has the same members as the current 
        /// <see cref="DfaEdge" />.
        /// </summary>
        /// <param name="other">The <see cref="DfaEdge" /> to compare to the current <see cref="DfaEdge" />.</param>
        /// <returns>
        /// 	<see langword="true" /> if the specified <see cref="DfaEdge" /> is equal to the current
        /// <see cref="DfaEdge" />; otherwise, <see langword="false" />.
        /// </returns>
        public bool Equals(DfaEdge other)
        {
            if (m_charSetIndex != other.m_charSetIndex)
            {
                return false;
            }

            return m_targetIndex == other.m_targetIndex;
        }

        #region Private Fields

        /// <summary>
        /// Both fields take part in equality and hashing. The struct is mutable so the grammar
        /// loader can fill array elements in place.
        /// </summary>
        private int m_charSetIndex;
        private int m_targetIndex;

        #endregion Private Fields
    } 
    #endregion

    #region Class DfaState
    /// <summary>
    /// Represents DfaState.
    /// </summary>
    internal class DfaState
    {
        #region Fields and Constants

        /// <summary>
        /// Null when this state does not accept a token.
        /// </summary>
        private readonly Symbol m_acceptSymbol;

        /// <summary>
        /// Edges are tried in stored order and the first match wins, so the file's edge order must
        /// be kept.
        /// </summary>
        private readonly DfaEdge[] m_edges;

        private readonly Grammar m_grammar;

        #endregion

        #region Ctors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="acceptSymbol">accepted symbol</param>
        /// <param name="edges">DFA edges</param>
        /// <param name="grammar">The grammar.</param>
        public DfaState(Symbol acceptSymbol, DfaEdge[] edges, Grammar grammar)
        {
            m_acceptSymbol = acceptSymbol;
            m_edges = edges;
            m_grammar = grammar;
        } 
        #endregion

        #region Properties

        /// <summary>
        /// Gets AcceptSymbol.
        /// </summary>
        public Symbol AcceptSymbol
        {
            get
            {
                return m_acceptSymbol;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets index of a state that is target by character.
        /// </summary>
        /// <param name="character">Input character.</param>
        /// <returns>Index of a state inside DfaState table.</returns>
        internal int GetNextIndex(char character)
        {
            // Each edge's character set is looked up in the grammar's bit-set table. Load builds
            // that table after all states are read, so this method works only once loading has
            // finished.
            foreach (DfaEdge edge in m_edges)
            {
                if (m_grammar.GetBitSetTable()[edge.CharSetIndex].GetBit(character))
                {
                    return edge.TargetIndex;
                }
            }

            // No edge matched. Callers must check for INVALIDKEY before using the result as a
            // table index.
            return ObjectMap.INVALIDKEY;
        } 
        #endregion
    } 
    #endregion
}
