/*
 * Keeps the variables found in the script and turns them into autocomplete hints, including column
 * lists for table variables and table types. Update stores a copy of the variables, and
 * ChangeMetadata(IMetadataHintDataSource) then rebuilds the shared Hints list under a lock. Each
 * existing hint is kept if a variable with the same name still matches it; otherwise it is
 * dropped. Hints are created for the variables left over. Deleted and Added events are raised
 * after the lock is released. CreateHint decides the hint kind by checking, in order, a declared
 * table variable, a cursor, a user-defined type with columns in metadata, a table type found
 * through scripting, and finally a plain variable.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.SqlContexts.Context;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
	/// <summary>
	/// Data source for variable hints generated from script
	/// </summary>
	internal class VariableHintDataSource : CustomHintDataSourceWithLock, IScriptDataSource
	{
        /// <summary>
        /// The owning autocomplete.
        /// </summary>
        private readonly Autocomplete m_autoComplete;

        /// <summary>
        /// The variables declared in the script.
        /// </summary>
        private List<Variable> m_variables;

        /// <summary>
        /// Initializes a new instance of the <see cref="VariableHintDataSource" /> class.
        /// </summary>
        /// <param name="autoComplete">The autocomplete.</param>
        internal VariableHintDataSource(Autocomplete autoComplete)
        {
            // Kept only so CreateHint can pass it to SqlObjectHelper.GetScripting when a
            // variable's type is looked up.
            m_autoComplete = autoComplete;
        }

        /// <summary>
        /// Changes the metadata.
        /// </summary>
        /// <param name="scripting">The scripting.</param>
	    public void ChangeMetadata(IScripting scripting)
		{
		}

		/// <summary>
		/// Changes the metadata.
		/// </summary>
		/// <param name="metadataHintDataSource">The metadata hint data source.</param>
		public void ChangeMetadata(IMetadataHintDataSource metadataHintDataSource)
		{
			// Without metadata, or before Update has ever been called, there is nothing to compare
			// against, so the hints stay as they are and no events are raised.
			if (metadataHintDataSource == null || metadataHintDataSource.Metadata == null || m_variables == null)
				return;

			// A sorted copy is used so the stored m_variables keeps its order, and so the
			// BinarySearch below can work; removals later in this method only affect the copy.
			List<Variable> variables = new List<Variable>(m_variables);
			VariableComparerByName comparer = new VariableComparerByName();
			variables.Sort(comparer);

			// After the ordinal sort, variables with the same name sit next to each other, so only
			// one of each name is kept. For example, @a,@a,@a,@b becomes @a,@b, because i does not
			// advance after a removal. List.Sort is not stable, so which of the same-named entries
			// survives is not fixed.
			for (int i = 1; i < variables.Count;)
			{
				if (string.Equals(variables[i - 1].Name, variables[i].Name, StringComparison.Ordinal))
				{
					variables.RemoveAt(i);
					continue;
				}

				i++;
			}

            // The second list holds the hints that still match a variable and are kept unchanged.
            // Despite its name, nothing in it is removed or reported.
            List <IHint> hintToDelete = new List<IHint>();
            List <IHint> hintInvalid = new List<IHint>();
            List <IHint> hintToAdded = new List<IHint>();

            // Hints is shared with readers of this data source, so it is inspected and replaced as
            // one step under its own lock.
            lock (Hints)
            {
                foreach (IHint hint in Hints)
                {
                    // The probe variable has a null type because the comparer looks only at Name.
                    // A matched variable is removed, so no new hint is made for it. If a hint has
                    // the same name but a different type or different columns, it goes to the
                    // delete list, and its variable stays in the list to be recreated.
                    int variableIndex = variables.BinarySearch(new Variable(hint.DisplayName, null), comparer);
                    if (variableIndex >= 0 && Equals(hint, variables[variableIndex]))
                    {
                        variables.RemoveAt(variableIndex);
                        hintInvalid.Add(hint);
                    }
                    else
                    {
                        hintToDelete.Add(hint);
                    }
                }

                foreach (Variable variable in variables)
                {
                    // CreateHint runs inside the lock and may query metadata and scripting,
                    // possibly reloading an object script. This can keep the lock held for some
                    // time.
                    hintToAdded.Add(CreateHint(variable, metadataHintDataSource.Metadata));
                }

                // The new contents are the unchanged hints first, then the newly created ones.
                Hints.Clear();
                Hints.AddRange(hintInvalid);
                Hints.AddRange(hintToAdded);
            }

            // Events are raised outside the lock. A variable whose type changed shows up twice:
            // its old hint is reported as Deleted and its new hint as Added.
            if (hintToDelete.Count > 0)
            {
                Update(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Deleted, hintToDelete));
            }

            if (hintToAdded.Count > 0)
            {
                Update(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Added, hintToAdded));
            }
		}

		/// <summary>
		/// Gets a value indicating whether this instance is disposed.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is disposed; otherwise, <c>false</c>.
		/// </value>
		public bool IsDisposed
		{
			// Never reports disposal, so callers always treat this source as live.
			get { return false; }
		}

		/// <summary>
		/// Updates the specified data source using the provided variables.
		/// </summary>
		/// <param name="variables">The variables.</param>
		internal void Update(IEnumerable<Variable> variables)
		{
			// Only stores a copy of the variables; the hints change on the next
			// ChangeMetadata(IMetadataHintDataSource) call. A null argument makes the List
			// constructor throw.
			m_variables = new List<Variable>(variables);
		}

		/// <summary>
		/// Creates the hint.
		/// </summary>
		/// <param name="variable">The variable.</param>
		/// <param name="metadataHelper">The metadata helper.</param>
		private IHint CreateHint(Variable variable, MetadataHelper metadataHelper)
		{
			TableVariable tableVariable = variable as TableVariable;
			if (tableVariable != null)
			{
				TableVariableHint tableVariableHint = new TableVariableHint(variable.Name, variable.Type, this);
				foreach (TableVariableColumn tableVariableColumn in tableVariable.Columns)
					tableVariableHint.AddColumn(new ColumnVariableHint(tableVariableColumn.Name, tableVariableColumn.Type, tableVariableColumn.IsIdentity, tableVariableHint, this));

				return tableVariableHint;
			}

			// Case-insensitive, so "cursor" and "Cursor" both give a cursor hint with no columns.
			if (string.Equals(variable.Type, "CURSOR", StringComparison.OrdinalIgnoreCase))
				return new VariableHint(variable.Name, variable.Type, HintType.CursorVariable, this);

			//Check UDDT
			ObjectItem objectItem = metadataHelper.FindObject(new SelsaRen.Common.Formatting.Refactoring.Types.ObjectName(variable.Type), Common.Refactoring.Enums.SqlTypes.DataType);
			// A user-defined type found in metadata counts as a table only when it has columns.
			// Otherwise the code goes on to the scripting lookup below.
			if (objectItem != null && objectItem.Columns.Count > 0)
			{
				TableVariableHint tableVariableHint = new TableVariableHint(variable.Name, variable.Type, this);
				foreach (ColumnItem column in objectItem.Columns)
				{
					tableVariableHint.AddColumn(new ColumnVariableHint(column.Name, column.ColumnType, column.IsIdentity, tableVariableHint, this));
				}
				return tableVariableHint;
			}

            // The first scripted data type whose native type is "table type" and whose name equals
            // objName.Name, ignoring case, is used. Only the name part is compared, not the
            // schema.
            ObjectName objName = new ObjectName(variable.Type);
            var scripting = SqlObjectHelper.GetScripting(objName, metadataHelper.Description, m_autoComplete);
            if (scripting != null)
            {
                foreach (SqlObject o in scripting.DataTypes)
                {
                    Type oType = o.GetType();
                    string nativeType = null;
                    ColumnsCollection columnsCollection = null;
                    // GetNativeType may reload the object's script so that the table type's
                    // columns are available before they are read.
                    GetNativeType(oType, o, objName, scripting, ref nativeType, ref columnsCollection);
                    if (nativeType == "table type" && o.Name.Equals(objName.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        var objItem = new ObjectItem(new SelsaRen.Common.Formatting.Refactoring.Types.ObjectName(variable.Type), Common.Refactoring.Enums.SqlTypes.DataType);
                        if (objItem != null)
                        {
                            TableVariableHint tableVariableHint = new TableVariableHint(variable.Name, variable.Type, this);
                            // If the table type's column list is missing or empty, the hint is
                            // still returned as a table hint, just without columns.
                            if (columnsCollection != null && columnsCollection.Count > 0)
                            {
                                // Tabs, line breaks, brackets and quotes are removed, then the
                                // list is split on commas outside parentheses. For example,
                                // "[Id] int,\r\n[Name] nvarchar(50)" gives "Id int" and "Name
                                // nvarchar(50)".
                                string[] colTableTypeArray = System.Text.RegularExpressions.Regex.Split(System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(columnsCollection.ColList, @"\t|\n|\r", ""), @"[\[\]']+", ""), @",(?![^(]*\))");
                                foreach (var column in colTableTypeArray)
                                {
                                    // Each entry needs at least a name and a type separated by a
                                    // space, because col[1] is read; other entries are skipped.
                                    // Identity is not known here, so it is always false.
                                    string[] col = column.Trim().Split(Convert.ToChar(" "));
                                    if (col.Length < 2)
                                        continue;
                                    tableVariableHint.AddColumn(new ColumnVariableHint(col[0], col[1], false, tableVariableHint, this));
                                }
                            }

                            return tableVariableHint;
                        }
                    }
                }
            }
            
			// Fallback for scalar types and for any type that was not resolved as a table.
			return new VariableHint(variable.Name, variable.Type, this);
		}

		/// <summary>
		/// Determines whether the specified hint and variable are equals.
		/// </summary>
		/// <param name="hint">The hint.</param>
		/// <param name="variable">The variable.</param>
		/// <returns>
		///   <c>true</c> if the specified hint and variable are equals; otherwise, <c>false</c>.
		/// </returns>
		private static bool Equals(IHint hint, Variable variable)
		{
			// Both sides must be table kinds or both non-table. A TableVariableHint built for a
			// user-defined or table type from a plain Variable never matches here, so it is
			// deleted and rebuilt on every metadata change.
			TableVariableHint tableVariableHint = hint as TableVariableHint;
			TableVariable tableVariable = variable as TableVariable;
			if ((tableVariableHint != null) == (tableVariable != null))
			{
				// Name is compared with DisplayName and type with Description, both ordinal, so
				// "int" and "INT" differ.
				if (string.Equals(hint.DisplayName, variable.Name, StringComparison.Ordinal) && string.Equals(hint.Description, variable.Type, StringComparison.Ordinal))
				{
					if (tableVariable == null)
						return true;

					int columnCount = tableVariable.Columns.Count;
					// A hint with null Columns counts as having zero columns, so it matches only a
					// table variable declared with no columns.
					int hintColumnCount = (tableVariableHint.Columns == null) ? 0 : tableVariableHint.Columns.Count;
					if (columnCount != hintColumnCount)
						return false;

					// Columns are compared by position. For example, hint columns (Id int, Name
					// varchar) against declared (Name varchar, Id int) gives false, so the hint is
					// replaced.
					for (int index = 0; index < columnCount; index++)
					{
						TableVariableColumn tableVariableColumn = tableVariable.Columns[index];
						ColumnVariableHint columnVariableHint = tableVariableHint.Columns[index] as ColumnVariableHint;
						if (columnVariableHint == null)
							return false;

						if (!string.Equals(tableVariableColumn.Name, columnVariableHint.DisplayName, StringComparison.Ordinal) ||
						    !string.Equals(tableVariableColumn.Type, columnVariableHint.Description, StringComparison.Ordinal))
							return false;
					}

					return true;
				}
			}

			return false;
		}

        /// <summary>
        /// Gets the native type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="data">The data.</param>
        /// <param name="objectname">The oblect name.</param>
        /// <param name="scripting">The scripting.</param>
        /// <param name="nativeType">out Native type</param>
        /// <param name="columnsCollection">Collection of columns.</param>
        private void GetNativeType(Type type, SqlObject data, ObjectName objectname, SelsaRen.Common.Scripting.Scripting scripting, ref string nativeType, ref ColumnsCollection columnsCollection)
         {
            // The branch is chosen by the runtime type's simple name. Any other name leaves
            // nativeType and columnsCollection unchanged. Sql2005Type supplies only the native
            // type and never any columns.
            switch (type.Name)
            {
                case "Sql2005Type":
                    Sql2005Type sql2005Type = data as Sql2005Type;
                    nativeType = sql2005Type.NativeType;
                    break;
                case "Sql2008Type":
                    Sql2008Type sqlDataType2008 = data as Sql2008Type;
                    nativeType = sqlDataType2008.NativeType;
                    // The script is reloaded only for the table type being looked up and only when
                    // its table object is not loaded yet. TableTypeObject is then checked again
                    // before its columns are read.
                    if (nativeType == "table type" && data.Name.Equals(objectname.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        if (sqlDataType2008.TableTypeObject == null)
                        { scripting.ReloadObjectScript(data); }
                    }
                    if (sqlDataType2008.TableTypeObject != null)
                    {
                        columnsCollection = sqlDataType2008.TableTypeObject.Columns;
                    }
                    break;
                case "Sql2012Type":
                    var sqlDataType2012 = data as Sql2012Type;
                    nativeType = sqlDataType2012.NativeType;
                    if (nativeType == "table type" && data.Name.Equals(objectname.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        if (sqlDataType2012.TableTypeObject == null)
                        { scripting.ReloadObjectScript(data); }
                    }
                    if (sqlDataType2012.TableTypeObject != null)
                    {
                        columnsCollection = sqlDataType2012.TableTypeObject.Columns;
                    }
                    break;
                case "Sql2014Type":
                    Sql2014Type sql2014DataType = (data as Sql2014Type);
                    nativeType = sql2014DataType.NativeType;
                    if (nativeType == "table type" && data.Name.Equals(objectname.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        if (sql2014DataType.TableTypeObject == null)
                        { scripting.ReloadObjectScript(data); }
                    }
                    if (sql2014DataType.TableTypeObject != null)
                    {
                        columnsCollection = sql2014DataType.TableTypeObject.Columns;
                    }
                    break;
                case "Sql2016Type":
                    Sql2016Type sql2016DataType = (data as Sql2016Type);
                    nativeType = sql2016DataType.NativeType;
                    if (nativeType == "table type" && data.Name.Equals(objectname.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        if (sql2016DataType.TableTypeObject == null)
                        { scripting.ReloadObjectScript(data); }
                    }
                    if (sql2016DataType.TableTypeObject != null)
                    {
                        columnsCollection = sql2016DataType.TableTypeObject.Columns;
                    }
                    break;
            }
        }
        /// <summary>
        /// VariableComparerByName
        /// </summary>
        /// <seealso cref="System.Collections.Generic.IComparer{SelsaRen.Common.Formatting.Autocomplete.SqlContexts.Context.Variable}" />
        private class VariableComparerByName : IComparer<Variable>
		{
			/// <summary>
			/// Compares the specified variables by name.
			/// </summary>
			/// <param name="x">The x.</param>
			/// <param name="y">The y.</param>
			/// <exception cref="System.ArgumentNullException">
			/// x
			/// or
			/// y
			/// </exception>
			public int Compare(Variable x, Variable y)
			{
				// The ordinal comparison matches the ordinal duplicate check in ChangeMetadata, so
				// "@A" and "@a" count as different variables. The same comparer serves both Sort
				// and BinarySearch, which must agree for the search to find entries.
				if (x == null)
					throw new ArgumentNullException(nameof(x));

				if (y == null)
					throw new ArgumentNullException(nameof(y));

				return string.Compare(x.Name, y.Name, StringComparison.Ordinal);
			}
		}
	}
}
