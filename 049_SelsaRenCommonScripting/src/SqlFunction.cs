/*
 * Models a SQL function. Beyond the parameters and bodies inherited from SqlCommentedObject, it
 * holds a return parameter and a separate collection of result columns. Result columns are loaded
 * from XML through AddToColumns and indexed by ColumnId. ColumnsList renders them as an aligned,
 * comma-separated definition list, and the ContainsColumn overloads and GetColumnById query them.
 */
using System;
using System.Text;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class used for representing sql function
    /// </summary>
    public class SqlFunction : SqlCommentedObject, IScalarFunction
    {
        /// <summary>
        /// Created directly rather than through the ReturnParameter setter, so its Parent and
        /// IsReturnParameter are set only once a parameter is assigned through the property.
        /// </summary>
        private SqlParameter returnParameter = new SqlParameter();
        /// <summary>
        /// Result columns keyed by ColumnId, distinct from the inherited Parameters collection.
        /// </summary>
        private readonly ColumnsCollection columns = new ColumnsCollection();

        internal SqlFunction()
            : base()
        {
            objectClass = SqlObjClass.Function;

            InitOrder();

            Columns.OnAddToCollection2 += new OnAddToCollectionDelegate2(AddToColumns);
        }

        public override string ObjectClassName
        {
            get
            {
                return "Function";
            }
        }

        /// <summary>
        /// Setting the formatter also pushes it to the return parameter, so both share one
        /// formatter.
        /// </summary>
        public override IScriptFormatProvider Formater
        {
            get
            {
                return this.formater;
            }
            set
            {
                this.formater = value;

                if (ReturnParameter != null)
                {
                    ReturnParameter.Formater = Formater;
                }
            }
        }

        [XmlSerializableMember]
        public SqlParameter ReturnParameter
        {
            get
            {
                return returnParameter;
            }
            // Marks the assigned parameter as this function's return parameter and links it back
            // to the function as its parent.
            set
            {
                returnParameter = value;
                returnParameter.Parent = this;
                returnParameter.IsReturnParameter = true;
            }
        }

        public virtual string ReturnTypeDefinition
        {
            get
            {
                if (returnParameter != null)
                    return returnParameter.TypeDefinition;
                return string.Empty;
            }
        }

        /// <summary>
        /// Handler for Columns.FromXml: takes the passed SqlColumn or a CreateColumn result and
        /// sets its formatter and Parent before the column reads itself. It then stores the column
        /// unless its ColumnId is already present.
        /// </summary>
        public object AddToColumns(object objectToAdd, System.Xml.XmlReader xmlReader)
        {
            SqlColumn column = objectToAdd as SqlColumn ?? CreateColumn();
            column.Formater = this.Formater;
            column.Parent = this;
            column.FromXml(xmlReader);
            AddColumn(column);

            return column;
        }

        internal virtual SqlColumn CreateColumn()
        {
            return new SqlColumn();
        }

        public void ClearColumns()
        {
            this.columns.Clear();
        }

        /// <summary>
        /// Hides SqlCommentedObject.Columns: through a SqlFunction reference this yields the result
        /// columns, while through the base type it yields Parameters.
        /// </summary>
        [XmlSerializableMember]
        public ColumnsCollection Columns
        {
            get { return this.columns; }
        }

        internal void AddColumn(SqlColumn column)
        {
            if (!this.columns.Contains(column.ColumnId))
                this.columns.Add(column.ColumnId, column);
        }

        /// <summary>
        /// Longest QualifiedName among the columns, used as the padding width. For qualified names
        /// of 3 and 6 characters it returns 6, and it returns 0 when there are no columns.
        /// </summary>
        int GetMaxColumnNameLength()
        {
            int result = 0;

            foreach (SqlColumn col in Columns)
            {
                if (col.QualifiedName.Length > result)
                {
                    result = col.QualifiedName.Length;
                }
            }

            return result;
        }


        /// <summary>
        /// Each column definition is prefixed with Formater.Tab and joined by a comma and CRLF,
        /// with no trailing separator; with no columns the result is an empty string.
        /// </summary>
        public string ColumnsList()
        {
            var builder = new StringBuilder();
            int maxColumnNameLen = GetMaxColumnNameLength();

            foreach (SqlColumn col in Columns)
            {
                if (builder.Length > 0) builder.Append(",\r\n");
                builder.AppendFormat("{0}{1}", Formater.Tab, col.DefinitionInternal(maxColumnNameLen, false));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Checks whether the columns collection contains a column with the given name.
        /// </summary>
        /// <param name="name">name of the column, optionally in square brackets</param>
        /// <returns>true if collection contain object, else return false</returns>
        /// <remarks>WARNING! Only compare name, not other subobject properties.</remarks>
        public bool ContainsColumn(string name)
        {
            string name2 = name;

            // Strips one enclosing pair of brackets, so [x] is compared as x, but an escaped ]]
            // inside is left as is; the comparison is case-sensitive.
            if (name.StartsWith("[") && name.EndsWith("]"))
            {
                name2 = name.Substring(1, name.Length - 2);
            }

            foreach (SqlColumn subobject in Columns)
            {
                if (subobject.Name == name2)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Checks whether the columns collection contains columns with all the given names.
        /// </summary>
        /// <param name="names">names of the columns, optionally in square brackets</param>
        /// <returns>true if collection contain all objects, else return false</returns>
        /// <remarks>WARNING! Only compare name, not other subobject properties.</remarks>
        public bool ContainsColumn(string[] names)
        {

            // Every name must be found, so an empty array returns true; each name is found by a
            // linear scan of the columns.
            string[] names2 = new string[names.Length];

            for (int i = 0; i < names.Length; i++)
            {
                names2[i] = names[i];
                if (names[i].StartsWith("[") && names[i].EndsWith("]"))
                {
                    names2[i] = names[i].Substring(1, names[i].Length - 2);
                }
            }


            foreach (string name in names2)
            {
                bool find = false;

                foreach (SqlColumn subobject in Columns)
                {
                    if (subobject.Name == name)
                    {
                        find = true;
                        break;
                    }
                }

                if (!find)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Same signature as the inherited GetColumnById but not an override. Calls through a
        /// SqlFunction reference search the result columns, while calls through the base type,
        /// including GetTopObjectColumnById, search the parameters.
        /// </summary>
        public SqlColumn GetColumnById(int id)
        {
            if (!this.columns.Contains(id))
                return null;
            return (columns[id] as SqlColumn);
        }

        /// <summary>
        /// Returns false for every id.
        /// </summary>
        public bool IsColumnInPrimaryKey(int columnId)
        {
            return false;
        }
    }
}
