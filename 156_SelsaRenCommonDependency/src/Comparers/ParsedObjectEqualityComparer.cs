/*
 * Compares ParsedObject items for generic and non-generic callers. A pair reaches
 * ParsedObject.Equals only when the ObjectType values are equal and either the ObjectId values
 * agree or one side lacks a ScripterSqlObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Dependency.Comparers {
	class ParsedObjectEqualityComparer : IEqualityComparer<ParsedObject>, IEqualityComparer {
		#region IEqualityComparer Members
		
		public bool Equals(object x, object y) {
			// A value that is not a ParsedObject throws InvalidCastException here, while null
			// passes the cast and is then rejected by the typed overload.
			return Equals((ParsedObject)x, (ParsedObject)y);
		}

		public int GetHashCode(object obj) {
			return GetHashCode((ParsedObject)obj);
		}
		#endregion

		#region IEqualityComparer<Parsed Object> Members

		public bool Equals(ParsedObject x, ParsedObject y) {
			if (x == null) {
				throw new ArgumentNullException("x");
			}
			if (y == null) {
				throw new ArgumentNullException("y");
			}
			
			//Handle the case, when the table is fictive
			if((x.ObjectId == y.ObjectId) 
				|| (x.ScripterSqlObject == null) || (y.ScripterSqlObject == null)) {
				if(x.ObjectType == y.ObjectType) {
					return x.Equals(y);
				}
			}
			return false;
		}

		public int GetHashCode(ParsedObject obj) {
			if (obj == null) {
				throw new ArgumentNullException("obj");
			}
			return obj.GetHashCode();
		}
		#endregion
	}
}
