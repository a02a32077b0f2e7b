/*
 * Holds one logged edit of a SQL object: its type, schema, name, edit time, user and T-SQL text,
 * all fixed at construction and exposed read-only. Equality through IEquatable treats two records
 * as the same edit when type, schema, name and time match. User name and T-SQL text are ignored,
 * so two records that differ only in script text or author still compare equal.
 */
using System;
using SelsaRen.Common.Scripting;

// ReSharper disable once CheckNamespace
namespace SelsaRen.SourceControlUI
{
    internal class LoggedObject : IEquatable<LoggedObject>
    {
        private readonly SqlObjClass m_type;
        private readonly string m_schema;
        private readonly string m_objName;
        private readonly DateTime m_time;
        private readonly string m_userName;
        private readonly string m_tSql;

        public LoggedObject(SqlObjClass type, string schema, string objName, DateTime time, string userName, string tSql)
        {
            m_type = type;
            m_schema = schema;
            m_objName = objName;
            m_time = time;
            m_userName = userName;
            m_tSql = tSql;
        }

        public SqlObjClass ObjectType
        {
            get
            {
                return m_type;
            }
        }

        public string SchemaName
        {
            get
            {
                return m_schema;
            }
        }

        public string ObjectName
        {
            get
            {
                return m_objName;
            }
        }

        public DateTime EditTime
        {
            get
            {
                return m_time;
            }
        }

        public string UserName
        {
            get
            {
                return m_userName;
            }
        }

        public string Tsql
        {
            get
            {
                return m_tSql;
            }
        }

        public bool Equals(LoggedObject other)
        {
            // A null argument is simply unequal rather than an error.
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // string.Equals here is ordinal and case-sensitive, and two null schemas or two null
            // names count as equal.
            if (m_type != other.m_type || !string.Equals(m_schema, other.m_schema) || 
                !string.Equals(m_objName, other.m_objName))
            {
                return false;
            }

            // CompareTo compares raw ticks and ignores DateTimeKind, so times one tick apart are
            // unequal while a local and a UTC value with the same ticks are equal.
            return m_time.CompareTo(other.m_time) == 0;
        }
    }
}
