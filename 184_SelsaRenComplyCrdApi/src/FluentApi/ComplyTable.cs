using SelsaRen.Comply.Shared.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace SelsaRen.Comply.Crd.Api.FluentApi
{
    /// <summary>
    /// Table configuration
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ComplyTable<T> : IComplyTable
    {
        /// <summary>
        /// Keyed by property name; being sorted by name, enumeration order is alphabetical, not
        /// OridinalNum.
        /// </summary>
        private SortedDictionary<string, ComplyColumn> m_columns = new SortedDictionary<string, ComplyColumn>();

        /// <summary>
        /// Determines if each new Identifier must generate new hash from previous hashes. (e.g update must genrates new hash)
        /// </summary>
	    public bool ChainHashes { get; private set; }

        /// <summary>
        /// Determins if rows could be deleted.
        /// </summary>
        public bool IsDeletable { get; private set; }

        /// <summary>
        /// Determines if row could be updated.
        /// </summary>
        public bool IsUpdatable { get; private set; }

        /// <summary>
        /// Columns
        /// </summary>
	    public SortedDictionary<string, ComplyColumn> Columns
	    {
            get { return m_columns; }
	    }

	    /// <summary>
        /// Table dependency level. Minimum value is 0. Highest priority is 0
        /// </summary>
        public int DependencyLevel {get; private set;}

        /// <summary>
        /// The name of the table.
        /// </summary>
	    public string TableName { get; private set; }

        public ComplyTable()
        {
            // Hash chaining is on by default and deletion off; IsUpdatable keeps the bool default
            // of false.
            ChainHashes = true;
            IsDeletable = false;
        }

        /// <summary>
        /// Repeated calls for the same property return the same column, so settings made through
        /// Set accumulate.
        /// </summary>
        public ComplyColumn Column(Expression<Func<T, object>> func)
        {
            string name = Meta.GetName(func);
            
            ComplyColumn complyColumn = null;
            if (!m_columns.TryGetValue(name, out complyColumn))
            {
                // Name lookup includes non-public and static properties; if nothing matches,
                // property is null and the column still gets created.
                PropertyInfo property = typeof(T).GetProperty(name, BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                
                //Set the default stuff
                complyColumn = new ComplyColumn(property);
                // OridinalNum is the count before insertion, so columns are numbered 0, 1, 2 in
                // first-call order; calling Column again for an existing name keeps its number.
                complyColumn.Set(
                    columnName: null,
                    dbType: null, 
                    size: null, 
                    isIdentity: false, 
                    oridinalNum: m_columns.Count,
                    isNullable: null
                    );

                m_columns[name] = complyColumn;
            }

            return complyColumn;
        }

        /// <summary>
        /// You can specify name and stuff.
        /// </summary>
        public ComplyTable<T> Set(string tableName = null,
            bool? isUpdatable = null,
            int? dependencyLevel = null,
            bool? chainHashes = null,
            bool? isDeletable = null)
        {
            // Each null argument leaves its current value, so Set can be called repeatedly to
            // change one setting.
            if (tableName != null)
                TableName = tableName;

            if (isUpdatable != null)
                IsUpdatable = isUpdatable.Value;

            if (dependencyLevel != null)
                DependencyLevel = dependencyLevel.Value;

            if (chainHashes != null)
                ChainHashes = chainHashes.Value;

            if (isDeletable != null)
                IsDeletable = isDeletable.Value;

            return this;
        }

        /// <summary>
        /// Names the table as the table map writes it; defaultOrderBy is the order the tables are
        /// handled in (DependencyLevel). A notRenameable table keeps its rows under one Id through
        /// versions: it is updatable, stored in its #Const and #Var tables (the schema scripts name
        /// them so). The row guid column belongs to the schema scripts.
        /// </summary>
        public ComplyTable<T> Set(string tableName, bool notRenameable, int defaultOrderBy, bool includeRowGuidColumn = false)
        {
            return Set(tableName, isUpdatable: notRenameable, dependencyLevel: defaultOrderBy);
        }

        /// <summary>
        /// Returns an identifier built from the table name.
        /// </summary>
        internal string ConstName
        {
            get
            {
                // With TableName "Audit" this gives "Audit#Const"; with TableName unset it gives
                // "#Const".
                return String.Format("{0}#Const", TableName);
            }
        }

        /// <summary>
        /// Returns an identifier built from the table name.
        /// </summary>
        internal string VarName
        {
            get
            {
                return String.Format("{0}#Var", TableName);
            }
        }

        /// <summary>
        /// Tell us if table has an identity column.
        /// </summary>
        internal bool HasIdentityColumn()
        {
            return Columns.Any(c => c.Value.IsIdentity);
        }
    }
}
