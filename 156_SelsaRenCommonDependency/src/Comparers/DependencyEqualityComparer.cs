/*
 * Compares Dependency items for both generic and non-generic callers, forwarding the object
 * overloads to the typed ones. Null arguments throw ArgumentNullException, and Dependency.Equals
 * settles any pair that gets through.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common.Dependency.Comparers {
	class DependencyEqualityComparer : IEqualityComparer<Dependency>, IEqualityComparer {

		#region IEqualityComparer Members
		
		public bool Equals(object x, object y) {
			return Equals((Dependency)x, (Dependency)y);
		}

		public int GetHashCode(object obj) {
			return GetHashCode((Dependency)obj);
		}
		#endregion

		#region IEqualityComparer<Parsed Object> Members

		public bool Equals(Dependency x, Dependency y) {
			if (x == null) {
				throw new ArgumentNullException("x");
			}
			if (y == null) {
				throw new ArgumentNullException("y");
			}

			//Handle the case, when the table is fictive
			if((x.ObjectId == y.ObjectId) 
				|| (x.ScripterSqlObject == null) || (y.ScripterSqlObject == null)) {
				// Only overlapping bits let a pair through: 0x4 and 0x6 pass, while two zero types
				// are never equal here.
				if((x.ObjectType & y.ObjectType) > 0) {
					return x.Equals(y);
				}
			}
			return false;
		}

		public int GetHashCode(Dependency obj) {
			if (obj == null) {
				throw new ArgumentNullException("obj");
			}
			return obj.GetHashCode();
		}

		#endregion
	}
}
