/*
 * Keeps the Field objects for one SqlTable: AddObject wraps each SqlColumn it receives as a Field
 * and adds it both to the base collection and to a name index used by the indexer. SchemaObjects
 * clears that index before returning the table's columns, so a repopulation starts from an empty
 * index.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Trigger.Core
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class FieldsCollection : SQLObjects<Field>
    {
        SqlTable table;
        private SortedList<string, Field> names = new SortedList<string, Field>();

        public FieldsCollection(SqlTable table)
            : this(table, true)
        {}

        public FieldsCollection(SqlTable table, bool populate)
            : this()
        {
            this.table = table;
            if (populate)
            {
                PopulateObjects();
            }
        }

        private FieldsCollection()
        { }

        public Field this[string fieldName]
        {
            get 
            {
                // An empty or unknown name returns null rather than throwing; matching uses the
                // default string comparer of SortedList.
                if (!string.IsNullOrEmpty(fieldName) && names.ContainsKey(fieldName))
                {
                    return names[fieldName];
                }
                else
                {
                    return null;
                }
            }
        }

        public override bool AddObject(object SchemaObject)
        {
            Field f = null;
            if (SchemaObject is SqlColumn)
            {
                f = new Field((SqlColumn)SchemaObject);
            }
            else
            {
                // Any argument that is not a SqlColumn is cast to Field, so another type throws
                // InvalidCastException.
                f = (Field)SchemaObject;
            }

            Add(f);

            // When two fields share a name, both join the collection, but only the first stays
            // reachable through the indexer.
            if (!names.ContainsKey(f.Name))
            {
                names.Add(f.Name, f);
            }            
            return false;
        }

        public override IEnumerable SchemaObjects()
        {
            names.Clear();
            return table.Columns;
        }
    }
}
