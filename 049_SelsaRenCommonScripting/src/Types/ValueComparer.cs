using System;
using SelsaRen.Common.Scripting.Properties;

namespace SelsaRen.Common.Scripting.Types
{
	/// <summary>
	/// Class for comparing two base type instances.
	/// </summary>
	internal class ValueComparer : BaseValueComparer
	{
		/// <summary>
		/// Compares value types.
		/// </summary>
		/// <param name="value1">Value to compare.</param>
		/// <param name="value2">Value compare to.</param>
		/// <returns>0 - values are equal; 1 - value1 is greater than value2; -1 - value2 is greather than value1.</returns>
		/*!
        * \brief
        * Compares value.
        * 
        * \param value1
        * Value1.
        * 
        * \param value2
        * Value2.
        * 
        * \returns
        * 0 - if <i>value1</i> is equal to <i>value2</i>; 1 if <i>value1</i> is greater than <i>value2</i>; -1 if <i>value2</i> is greater than <i>value1</i>.
        * 
        * \exception Exception
        * Comparing values was not successful.
        * 
        * Compares values.
        * 
        * */
		internal override int InternalCompare(object value1, object value2)
		{
			// The converters are chosen in the constructor; a null converter means the value is
			// already of the common type, or its type is Unknown, so it is compared as given.
			if (m_getValue1 != null)
				value1 = m_getValue1(value1);
			if (m_getValue2 != null)
				value2 = m_getValue2(value2);

			// If value1 is null, or its type does not implement IComparable, the "as" cast gives
			// null and CompareTo throws NullReferenceException. A type mismatch left after
			// conversion makes CompareTo throw ArgumentException.
			try
			{
				return (value1 as IComparable).CompareTo(value2);
			}
			catch (Exception ex)
			{
				// Rethrowing with "throw ex" resets the stack trace to this line, so the original
				// throw site inside CompareTo is lost.
				throw ex;
			}
		}

		/// <summary>
		/// Initializes a new instance of the ValueComparer class.
		/// </summary>
		/// <param name="commonType">Common type used for the comparison.</param>
		/// <param name="type1">Type of first value.</param>
		/// <param name="type2">Type of second value.</param>
		/// <exception cref="Exception">Identifying common type was not successful.</exception>
		/*!
        * \brief
        * Initializes a new instance of the ValueComparer class.
        * 
        * \param commonType
        * Common type used for the comparison.
        * 
        * \param type1
        * Type of first value.
        * 
        * \param type2
        * Type of second value.
        * 
        * \exception Exception
        * Identifying common type was not successful.
        * 
        * Identifies common type.
        * 
        * */
		internal ValueComparer(ColumnType commonType, ColumnType type1, ColumnType type2)
		{
			try
			{
				// A converter is looked up only when the column type differs from the common type
				// and is known. If the dictionary has no entry for the (type1, commonType) pair,
				// the indexer throws KeyNotFoundException, so a comparer for an unsupported pair
				// can never be constructed.
				if (type1 != commonType && type1 != ColumnType.Unknown)
					/* there is explicit common type */
					m_getValue1 = TypeHelper.ConvertMethods[new System.Collections.Generic.KeyValuePair<ColumnType, ColumnType>(type1, commonType)];
				// This is the same rule for the second value. Each side gets its own converter, so
				// both sides end up as the common type before CompareTo runs.
				if (type2 != commonType && type2 != ColumnType.Unknown)
					/* there is explicit common type */
					m_getValue2 = TypeHelper.ConvertMethods[new System.Collections.Generic.KeyValuePair<ColumnType, ColumnType>(type2, commonType)];
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// Conversion method for the first value.
		/// </summary>
		private readonly TypeHelper.GetValue m_getValue1;
		/// <summary>
		/// Conversion method for the second value.
		/// </summary>
		private readonly TypeHelper.GetValue m_getValue2;
	}
}
