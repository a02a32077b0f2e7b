/*
 * Compares Dependency2 items for both generic and non-generic callers, with the object overloads
 * casting and forwarding to the typed ones. Null arguments throw ArgumentNullException instead of
 * being compared.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common.Dependency.Comparers {
	class CommonDependency2EqualityComparer : IEqualityComparer<Dependency2>, IEqualityComparer {
		#region IEqualityComparer Members
		
		public bool Equals(object x, object y) {
			return Equals((Dependency2)x, (Dependency2)y);
		}

		public int GetHashCode(object obj) {
			return GetHashCode((Dependency2)obj);
		}
		#endregion

		#region IEqualityComparer<Parsed Object> Members

		public bool Equals(Dependency2 x, Dependency2 y) {
			if (x == null) {
				throw new ArgumentNullException("x");
			}
			if (y == null) {
				throw new ArgumentNullException("y");
			}

			//Handle the case, when the table is fictive
			if((x.ObjectId == y.ObjectId) 
				|| (x.ScripterSqlObject == null) || (y.ScripterSqlObject == null)) {
				// Types pass when they share a bit, as 0x4 and 0x6 do, or when they are equal,
				// which also lets two zero types through; Dependency2.Equals still gives the final
				// answer.
				if(((x.ObjectType & y.ObjectType) > 0) || (x.ObjectType == y.ObjectType)) {
					return x.Equals(y);
				}
			}
			return false;
		}

		public int GetHashCode(Dependency2 obj) {
			if (obj == null) {
				throw new ArgumentNullException("obj");
			}
			return obj.GetHashCode();
		}

		#endregion
	}
}
