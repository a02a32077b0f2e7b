/*
 * IdComparer applies one database's case rule to comparing identifiers and to hashing and equating
 * ObjectRef names. Equality checks hashes first, using the reference's cached hash when its own
 * comparer is this very instance and recomputing otherwise, then compares object, schema, database
 * and server names; the column part is ignored. It also hands out the equality comparers used by
 * keyed collections.
 */
namespace SelsaRen.Common.Dependency
{
    using SelsaRen.Common.Dependency.Comparers;
    using SelsaRen.Common.Dependency.Helpers;
    using SelsaRen.Common.Scripting;
    using System;
    using System.Collections.Generic;

    public class IdComparer : IEquatable<IdComparer>, IComparer<string>
    {
        private readonly bool caseInsensitive;

        public IdComparer(bool isCaseInsensitive)
        {
            this.caseInsensitive = isCaseInsensitive;
        }

        public IdComparer(DbDescription dbDescription)
        {
            if (dbDescription == null)
            {
                throw new ArgumentNullException("dbDescription");
            }
            this.caseInsensitive = dbDescription.IsCaseInsensitive;
        }

        public bool CaseInsensitive
        {
            get
            {
                return this.caseInsensitive;
            }
        }

        public int Compare(string x, string y)
        {
            // Case-insensitive order comes from StringHelper; otherwise ordinal, so "B" sorts
            // before "a".
            if (this.CaseInsensitive)
            {
                return StringHelper.CaseInsensitiveCompareString(x, y);
            }
            return string.Compare(x, y, StringComparison.Ordinal);
        }

        public bool Equals(IdComparer other)
        {
            // Two comparers are interchangeable when their case mode matches.
            return ((other != null) && (other.CaseInsensitive == this.CaseInsensitive));
        }

        public bool Equals(ObjectRef obj1, ObjectRef obj2)
        {
            if (obj1 == null)
            {
                throw new ArgumentNullException("obj1");
            }
            if (obj2 == null)
            {
                throw new ArgumentNullException("obj2");
            }
            // == is reference equality here, so a distinct comparer with the same mode still
            // recomputes; both hashes then follow this comparer's case rule. Case-insensitive,
            // "[dbo].[T]" and "[DBO].[t]" hash alike.
            int hash1 = (obj1.IdComparer == this) ? obj1.GetHashCode() : this.EvaluateHashCode(obj1);
            int hash2 = (obj2.IdComparer == this) ? obj2.GetHashCode() : this.EvaluateHashCode(obj2);
            return ((((hash1 == hash2) && this.CompareString(obj1.ObjectName, obj2.ObjectName)) && (this.CompareString(obj1.InternalSchemaName, obj2.InternalSchemaName) && this.CompareString(obj1.DatabaseName, obj2.DatabaseName))) && this.CompareString(obj1.ServerName, obj2.ServerName));
        }

        public int GetHashCode(ObjectRef obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            if (obj.IdComparer != this)
            {
                return this.EvaluateHashCode(obj);
            }
            return obj.GetHashCode();
        }

        internal bool AllowColumnName(ObjectRef obj, ObjectRef column)
        {
            // Each part the column reference names must match; empty parts match anything, so a
            // column qualified only by "t" fits any object named t in any schema or database.
            if ((string.IsNullOrEmpty(column.ObjectName) || this.CompareString(obj.ObjectName, column.ObjectName)) && ((string.IsNullOrEmpty(column.InternalSchemaName) || this.CompareString(obj.InternalSchemaName, column.InternalSchemaName)) && ((string.IsNullOrEmpty(column.DatabaseName) || this.CompareString(obj.DatabaseName, column.DatabaseName)) && (string.IsNullOrEmpty(column.ServerName) || this.CompareString(obj.ServerName, column.ServerName)))))
            {
                return true;
            }
            return false;
        }

        internal bool CompareString(string string1, string string2)
        {
            if (this.CaseInsensitive)
            {
                return (StringHelper.CaseInsensitiveCompareString(string1, string2) == 0);
            }
            // Case-sensitive equality is plain ordinal ==; null equals only null.
            return (string1 == string2);
        }

        internal int EvaluateHashCode(ObjectRef obj)
        {
            if (this.CaseInsensitive)
            {
                // Hashes the bracketed four-part text without the column; uppercasing makes names
                // that differ only in case hash alike.
                return obj.ToInternalString().ToUpperInvariant().GetHashCode();
            }
            return obj.ToInternalString().GetHashCode();
        }

        internal DependencyEqualityComparer GetDependencyComparer()
        {
            return new DependencyEqualityComparer();
        }

        internal ObjectRefEqualityComparer GetObjectRefComparer()
        {
            // Only this factory passes the comparer on; the other two are built without it.
            return new ObjectRefEqualityComparer(this);
        }

        internal ParsedObjectEqualityComparer GetParsedObjectComparer()
        {
            return new ParsedObjectEqualityComparer();
        }
    }
}
