/*
 * Adapts an IdComparer to both equality interfaces for ObjectRef keys. Every Equals and
 * GetHashCode call, typed or object, goes to the comparer given at construction, so its rules
 * alone decide matches.
 */
using System.Collections;
using System.Collections.Generic;

using SelsaRen.Common.GrammarParser;

namespace SelsaRen.Common.Dependency.Comparers {

	class ObjectRefEqualityComparer : IEqualityComparer, IEqualityComparer<ObjectRef> {
		/// <summary>
		/// Set once in the constructor and used for all equality and hashing.
		/// </summary>
		private readonly IdComparer m_idComparer;

		internal ObjectRefEqualityComparer(IdComparer comparer) {
			m_idComparer = comparer;
		}
		#region IEqualityComparer Members
		
		public bool Equals(object x, object y) {
			return Equals((ObjectRef)x, (ObjectRef)y);
		}

		public int GetHashCode(object obj) {
			return GetHashCode((ObjectRef)obj);
		}
		#endregion

		#region IEqualityComparer<Parsed Object> Members

		public bool Equals(ObjectRef x, ObjectRef y) {
			return m_idComparer.Equals(x, y);
		}

		public int GetHashCode(ObjectRef obj) {
			return m_idComparer.GetHashCode(obj);
		}

		#endregion
	}
}
