/*
 * Declares a class-only attribute that holds a schema name, set once in the constructor and read
 * through Schema.
 */
using System;

namespace SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables
{
    [AttributeUsage(AttributeTargets.Class)]
    public class SchemaAttribute : Attribute
    {
        public string Schema { get; }

        public SchemaAttribute(string schema)
        {
            Schema = schema;
        }
    }
}
