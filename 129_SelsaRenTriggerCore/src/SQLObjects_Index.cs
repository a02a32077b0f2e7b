using System;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using System.Runtime.InteropServices;
using System.Collections;
namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// Provides index objects on the parent object.
    /// </summary>
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class Index : SQLObject
    {
        private FieldsCollection fields;
        private ISqlIndexedConstraint index;
        private SqlSubObject sqlObject;

        /// <summary>
        /// Initializes a new instance of the Index class.
        /// </summary>
        /// <param name="schema">Scripting index or unique constraint object.</param>
        /// <param name="table">Table that owns the index.</param>
        public Index(object schema, Table table)
            : base(schema)
        {
            // The schema object is expected to be both an ISqlIndexedConstraint and a
            // SqlSubObject. If it is not, the lines below throw a NullReferenceException.
            index = schema as ISqlIndexedConstraint;
            sqlObject = schema as SqlSubObject;
            this.fields = new FieldsCollection(sqlObject.Parent as SqlTable, false);
            // Fields follow the table's column order, not the key order of the index. Names are
            // compared case-sensitively.
            foreach (Field field in table.Columns)
            {
                foreach (SqlIndexColumn column in index.Columns)
                {
                    if (field.Name == column.Name)
                        this.fields.AddObject(field);
                }
            }
        }

        /// <summary>
        /// Gets fields collection for index.
        /// </summary>
        [Intellisence]
        public SQLFieldsCollection Fields
        {
            get { return new SQLFieldsCollection(this.fields); }
        }

        /// <summary>
        /// Gets flag whether index is unique (not allowing duplicates).
        /// </summary>
        [Intellisence]
        public bool IsUnique
        {
            get { return this.index.IsUnique; }
        }

        /// <summary>
        /// Gets the unqualified name of the index. Index name should only be qualified with the parent object name.
        /// </summary>
        [Intellisence]
        public string Name
        {
            get { return this.sqlObject.Name; }
        }

        public override string GetScript()
        {
            string script;

            this.sqlObject.ScriptCreate(out script);
            return script;
        }

        public SqlSubObject GetSubObject()
        {
            return this.sqlObject;
        }
    }

    /// <summary>
    /// Provides the base class for indexes collection.
    /// </summary>
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class IndexesCollection : SQLObjects<Index>
    {
        private Table table;

        /// <summary>
        /// Initializes a new instance of the IndexesCollection class.
        /// </summary>
        /// <param name="table">Table whose indexes are collected.</param>
        public IndexesCollection(Table table)
        {
            this.table = table;
            PopulateObjects();
        }

        /// <summary>
        /// Always returns false, whatever was added.
        /// </summary>
        public override bool AddObject(object SchemaObject)
        {
            Index index = new Index(SchemaObject as ISqlIndexedConstraint, table);
            this.Add(index);

            return false;
        }



        /// <summary>
        /// Regular indexes and unique constraints are returned together, indexes first. Returns
        /// null when there is no scripting session or the key "Table.&lt;owner&gt;.&lt;name&gt;" is
        /// not found.
        /// </summary>
        public override IEnumerable SchemaObjects()
        {
            Scripting scripting = SQLServer.Server.Scripting;
            if (scripting != null)
            {
                SqlTable sqlTable = scripting.Tables["Table." + table.Owner + "." + table.Name] as SqlTable;
                if (sqlTable != null)
                {
                    ArrayList arlIndexes = new ArrayList();
                    arlIndexes.AddRange(sqlTable.Indexes.AsIDictionary.Values);
                    arlIndexes.AddRange(sqlTable.Uniques.AsIDictionary.Values);
                    return arlIndexes;
                }
            }

            return null;
        }
    }
}
