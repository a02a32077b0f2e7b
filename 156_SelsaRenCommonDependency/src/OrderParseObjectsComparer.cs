using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// This class compares ordered parse object nodes by their dependency weight and optionally
	/// also according to predefined general presorting.
	/// </summary>
	internal class OrderParseObjectsComparer : IComparer<OrderParsedObject>
	{
		#region fields

		private readonly ItemClass[] m_generalPresort;
		private readonly bool m_reverseOrder;

		#endregion

		#region constructor

		/// <summary>
		/// The default constructor.
		/// </summary>
		public OrderParseObjectsComparer()
		{
			m_reverseOrder = false;
		}

		/// <summary>
		/// The parametrized constructor.
		/// </summary>
		/// <param name="reverseOrder">If true, the sorting order will be reversed.</param>
		/// <param name="generalPresort">The general presort array.</param>
		public OrderParseObjectsComparer(bool reverseOrder, ItemClass[] generalPresort)
		{
			m_reverseOrder = reverseOrder;
			m_generalPresort = generalPresort;
		}

		#endregion

		#region public methods

		/// <summary>
		/// Compares two values of OrderParsedObject.
		/// </summary>
		/// <param name="x">The first OrderParsedObject.</param>
		/// <param name="y">The second OrderParsedObject.</param>
		/// <returns>
		/// Value less then 0 if the first object is smaller then the second one; 
		/// value greater than 0 if the first object is greater then the second one; 
		/// 0 if both OrderParsedObject are equal.
		/// </returns>
		public int Compare(OrderParsedObject x, OrderParsedObject y)
		{
			int coefficient = 1;
			if (m_reverseOrder)
			{
				coefficient = -1;
			}

			// Null items sort after non-null ones in normal order and before them when reversed.
			if (x == null && y == null)
			{
				return 0;
			}
			if (x == null)
			{
				return coefficient;
			}
			if (y == null)
			{
				return (-1) * coefficient;
			}

			if ((x.DependencyWeight > y.DependencyWeight))
			{
				return coefficient;
			}
			if ((x.DependencyWeight < y.DependencyWeight))
			{
				return (-1) * coefficient;
			}
			// A null presort skips the secondary ordering, so items of equal weight compare as
			// equal. Types not in the presort get index Length + 1, which places them after every
			// listed type.
			if (m_generalPresort != null)
			{
				int indexOfX = Array.IndexOf(m_generalPresort, x.ObjectType);
				int indexOfY = Array.IndexOf(m_generalPresort, y.ObjectType);
				if (indexOfX == -1)
				{
					indexOfX = m_generalPresort.Length + 1;
				}
				if (indexOfY == -1)
				{
					indexOfY = m_generalPresort.Length + 1;
				}
				// The presort result ignores the reverse coefficient, so reversing flips only the
				// weight order and never the presort order.
				switch (Math.Sign(indexOfX - indexOfY))
				{
					case -1:
						return -1;
					case 1:
						return 1;
					case 0:
						return 0;
				}
			}
			return 0;
		}

		#endregion
	}
}
