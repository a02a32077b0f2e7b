using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SelsaRen.Common.Scripting;

namespace SelsaRen.SourceControl.Domain.Common
{
    /// <summary>
    /// A database object named by its class, schema and name.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class SQLObject
    {
        public SQLObject()
        {
        }

        public SQLObject(SqlObjClass type, string schema, string name)
        {
            Type = type;
            Schema = schema;
            Name = name;
        }

        [JsonProperty]
        public SqlObjClass Type { get; set; }

        [JsonProperty]
        public string Schema { get; set; }

        [JsonProperty]
        public string Name { get; set; }

        public override bool Equals(object obj)
        {
            return new SQLObjectEqualityComparer().Equals(this, obj as SQLObject);
        }

        public override int GetHashCode()
        {
            return new SQLObjectEqualityComparer().GetHashCode(this);
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Schema) ? Name : Schema + "." + Name;
        }
    }

    /// <summary>
    /// Two objects are the same when class, schema and name match; names compare as SQL Server's
    /// default collation does, without regard to case.
    /// </summary>
    public class SQLObjectEqualityComparer : IEqualityComparer<SQLObject>
    {
        public bool Equals(SQLObject x, SQLObject y)
        {
            if (ReferenceEquals(x, y))
                return true;
            if (x == null || y == null)
                return false;
            return x.Type == y.Type
                && string.Equals(x.Schema ?? string.Empty, y.Schema ?? string.Empty, StringComparison.OrdinalIgnoreCase)
                && string.Equals(x.Name ?? string.Empty, y.Name ?? string.Empty, StringComparison.OrdinalIgnoreCase);
        }

        public int GetHashCode(SQLObject obj)
        {
            if (obj == null)
                return 0;
            return ((int)obj.Type * 397)
                ^ StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Schema ?? string.Empty)
                ^ StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Name ?? string.Empty);
        }
    }
}
