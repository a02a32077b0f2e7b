using System;
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Internal;

namespace SelsaRen.Common.ScriptMetadata.Internal
{
	/// <summary>
	/// Class that properly create hash code for DependentObject class instances, as DependentObject instances are used
	/// in dictionaries
	/// </summary>
	internal class DependentObjectEqualityComparer : IEqualityComparer<DependentObject>
	{
		/// <summary>
		/// False by default, so the parameterless constructor gives overlap matching through
		/// DependentObject.Equals.
		/// </summary>
		private readonly Boolean m_useStrongEquals;

		internal DependentObjectEqualityComparer()
		{

		}

		internal DependentObjectEqualityComparer(Boolean strongEquals)
		{
			m_useStrongEquals = strongEquals;
		}

		//Method used to compare two DependentObject instances
		public Boolean Equals(DependentObject x, DependentObject y)
		{
			// Only x is checked; a null y reaches Equals or StrongEquals, which return false for
			// it.
			if (x == null)
			{
				throw new ArgumentNullException("x");
			}

			if (!m_useStrongEquals)
			{
				return x.Equals(y);
			}
			else
			{
				return x.StrongEquals(y);
			}
		}

		//Method used to calculate hash for given DependentObject instance
		public Int32 GetHashCode(DependentObject obj)
		{
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}

			// Delegates to the cached name and schema hash, which stays valid for both equality
			// modes.
			return obj.GetHashCode();
		}
	}
}
