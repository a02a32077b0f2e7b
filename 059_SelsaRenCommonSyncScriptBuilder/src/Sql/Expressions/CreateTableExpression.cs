/*
 * Turns a parsed CREATE TABLE statement into the scripts that reach it. These are a DROP TABLE,
 * ALTER statements that reshape an existing table to match a new definition, or ALTER statements
 * that reapply the alterable parts of a single definition. A TablesDifference is computed first,
 * either from old and new definitions or from one definition alone. Columns are paired by name,
 * and by position for renames, while column and table constraints are compared through a
 * ConstraintsHandler. EvalAdditionalDependencies keeps that difference in m_difference and
 * registers the columns and named constraints in it as provided names; the CreateAlterStatements
 * overloads reuse it only when it was built from the same statement objects. The build step then
 * orders sp_rename calls, ALTER COLUMN changes, constraint drops, column adds and drops,
 * constraint adds and table option changes into a batch, with any FILESTREAM_ON change as a
 * separate fragment after it.
 */
using SelsaRen.Common.SyncScriptBuilder.Sql.Dependencies;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder.Properties;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	/// <summary>
	/// Wraps one CREATE TABLE statement as an expression of ObjectType.Table. m_statement is the
	/// definition being scripted; in the two-statement path it is the new definition, and the old
	/// one comes from the other expression's OriginalStatement.
	/// </summary>
	class CreateTableExpression : BaseExpression
	{
		#region Internal Classes

		/// <summary>
		/// Result of comparing two table definitions, or of reading one alone. OldStatement is null
		/// when only a new definition was examined, and NewStatement is null when the table is
		/// being dropped. The EvalAlterDifference and EvalDropDifference methods fill the lists,
		/// and EvalAdditionalDependencies and the build methods read them.
		/// </summary>
		private class TablesDifference
		{
			public CreateTableStatement OldStatement 
			{
				get;
				private set;
			}

			public CreateTableStatement NewStatement
			{
				get;
				private set;
			}


			/// <summary>
			/// Parallel with NewRenamedColumns: the name at index i here is renamed to the name at
			/// the same index there, so both lists have to grow together.
			/// </summary>
			public List<string> OldRenamedColumns
			{
				get;
				private set;
			}

			public List<string> NewRenamedColumns
			{
				get;
				private set;
			}


			public List<ColumnDefinition> ColumnsToAdd
			{
				get;
				private set;
			}

			/// <summary>
			/// Item1 is the old column, null when only one definition was examined, and Item2 is
			/// the column as it should end up; for a renamed column the two carry different names.
			/// </summary>
			public List<Tuple<ColumnDefinition, ColumnDefinition>> ColumnsToAlter
			{
				get;
				private set;
			}

			public List<ColumnDefinition> ColumnsToDrop
			{
				get;
				private set;
			}


			public List<ConstraintDefinition> ConstraintsToAdd
			{
				get;
				private set;
			}

			/// <summary>
			/// Filled both by ConstraintsHandler and directly with the inline constraints of
			/// dropped columns and with old default constraints; only entries with a name can be
			/// scripted as drops later.
			/// </summary>
			public List<ConstraintDefinition> ConstraintsToDrop
			{
				get;
				private set;
			}
			

			public TablesDifference(
				CreateTableStatement oldStatement,
				CreateTableStatement newStatement
				)
			{
				OldStatement = oldStatement;
				NewStatement = newStatement;

				OldRenamedColumns = new List<string>();
				NewRenamedColumns = new List<string>();

				ColumnsToAdd = new List<ColumnDefinition>();
				ColumnsToAlter = new List<Tuple<ColumnDefinition, ColumnDefinition>>();
				ColumnsToDrop = new List<ColumnDefinition>();

				ConstraintsToAdd = new List<ConstraintDefinition>();
				ConstraintsToDrop = new List<ConstraintDefinition>();
			}


			/// <summary>
			/// Matches on the new column's name with string.Equals, which is ordinal and
			/// case-sensitive, so 'Id' and 'ID' count as different columns here.
			/// </summary>
			public bool HasAlterColumn(ColumnDefinition column)
			{
				return
					ColumnsToAlter.Any(c => c.Item2.ColumnIdentifier.Value.Equals(column.ColumnIdentifier.Value));
			}
		}

		/// <summary>
		/// Receives callbacks from SelectChanges while it compares two constraint lists, and turns
		/// them into entries in the caller's drop and add lists. When an owning column is given,
		/// each constraint first passes through CreateConstraintIfRequired, so that a column-level
		/// constraint can be scripted as a table-level one.
		/// </summary>
		private class ConstraintsHandler : IValuesHandler<string, ConstraintDefinition>
		{
			#region Fields

			/// <summary>
			/// Null for table-level constraint lists; constraints are then added and dropped
			/// exactly as declared.
			/// </summary>
			readonly ColumnDefinition m_ownerColumn;
			/// <summary>
			/// The caller's lists, either a TablesDifference's constraint lists or the scratch
			/// lists in CanBeRenamed, appended to in place.
			/// </summary>
			readonly IList<ConstraintDefinition> m_addConstraints;
			readonly IList<ConstraintDefinition> m_dropConstraints;
			readonly ISqlGenerator m_sqlGenerator;

			#endregion

			#region Constructors

			public ConstraintsHandler(
				ISqlGenerator sqlGenerator,
				ColumnDefinition column,
				IList<ConstraintDefinition> addConstraints,
				IList<ConstraintDefinition> dropConstraints
				)
			{
				m_ownerColumn = column;
				m_addConstraints = addConstraints;
				m_dropConstraints = dropConstraints;
				m_sqlGenerator = sqlGenerator;
			}

			#endregion

			#region Methods

			/// <summary>
			/// The key is the constraint's name, or its generated SQL text when it has none. For
			/// example, an unnamed CHECK (Qty &gt; 0) is keyed by its script, so editing the
			/// expression yields a new key that no longer matches the old constraint.
			/// </summary>
			public string GetKey(ValueEntry<ConstraintDefinition> value)
			{
				return ConstraintKey(m_sqlGenerator, value.Entry);
			}

			/// <summary>
			/// Linear search that regenerates each candidate's key; returns the first entry with
			/// the same key, or null when there is none.
			/// </summary>
			public ConstraintDefinition GetMatchingValue(IList<ValueEntry<ConstraintDefinition>> values, ValueEntry<ConstraintDefinition> searchedValue)
			{
				string searchedKey = ConstraintKey(m_sqlGenerator, searchedValue.Entry);
				return
					values
					.Where(v => searchedKey.Equals(ConstraintKey(m_sqlGenerator, v.Entry)))
					.Select(v => v.Entry)
					.FirstOrDefault();
			}

			/// <summary>
			/// Two constraints sharing a key count as changed when their generated SQL differs,
			/// compared through StringsEqual with its third argument set to true.
			/// </summary>
			public bool IsValueChanged(ConstraintDefinition oldValue, ConstraintDefinition newValue)
			{
				string oldSql = BaseExpression.BuildSqlFragmentString(m_sqlGenerator, oldValue);
				string newSql = BaseExpression.BuildSqlFragmentString(m_sqlGenerator, newValue);

				return !StringsEqual(oldSql, newSql, true);
			}

			public void AddNewValue(ConstraintDefinition newValue)
			{
				TryAddConstraint(newValue);
			}

			/// <summary>
			/// A changed constraint is dropped and then re-added; BuildResult emits drops before
			/// adds, so a named constraint can reuse its own name.
			/// </summary>
			public void AddValueChange(ConstraintDefinition oldValue, ConstraintDefinition newValue)
			{
				TryDropConstraint(oldValue);
				TryAddConstraint(newValue);
			}

			public void AddDropValues(ConstraintDefinition oldValue)
			{
				TryDropConstraint(oldValue);
			}

			/// <summary>
			/// With an owning column, the constraint may be replaced by a copy, or by null for a
			/// nullability constraint. A null result is not added, because nullability is carried
			/// by the ALTER COLUMN statement instead.
			/// </summary>
			private void TryAddConstraint(ConstraintDefinition newValue)
			{
				ConstraintDefinition constraint = (m_ownerColumn == null) ? newValue : CreateConstraintIfRequired(m_ownerColumn, newValue);
				if (constraint != null)
				{
					m_addConstraints.Add(constraint);
				}
			}

			/// <summary>
			/// Applies the same reshaping as TryAddConstraint, so a column's nullability
			/// constraints never reach the drop list through this handler.
			/// </summary>
			private void TryDropConstraint(ConstraintDefinition oldValue)
			{
				ConstraintDefinition constraint = (m_ownerColumn == null) ? oldValue : CreateConstraintIfRequired(m_ownerColumn, oldValue);
				if (constraint != null)
				{
					m_dropConstraints.Add(constraint);
				}
			}

			#endregion
		}

		#endregion

		#region Fields

		/// <summary>
		/// System procedure used to script column renames as EXEC sp_rename.
		/// </summary>
		private const string PROC_RENAME = "sp_rename";

		private readonly CreateTableStatement m_statement;
		private readonly SchemaLevelName m_name;
		/// <summary>
		/// Stays null until EvalAdditionalDependencies runs, and the CreateAlterStatements
		/// overloads then compute their own difference. Once set, it must have been built from the
		/// same statement objects those overloads use, or they throw NotSupportedException.
		/// </summary>
		private TablesDifference m_difference = null;

		#endregion

		#region Constructors

		public CreateTableExpression(CreateTableStatement statement, SchemaLevelName qualifiedName)
			: base(statement, qualifiedName, ObjectType.Table)
		{
			m_statement = statement;
			m_name = qualifiedName;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Computes the difference for the requested statement type and keeps it in m_difference.
		/// It then registers the affected columns and named constraints as names this expression
		/// provides, each tagged Create, Drop or Alter according to how it changes.
		/// </summary>
		internal override void EvalAdditionalDependencies(INamesResolver resolver, ISqlGenerator sqlGenerator, StatementType type, BaseExpression oldExpression = null)
		{
			switch (type)
			{
				// A create with an old expression is rejected. Without one, the single-definition
				// difference lists every alterable column, which is what
				// CreateAlterStatements(options) later expects to find cached.
				case StatementType.Create:
					if (oldExpression == null)
					{
						m_difference = EvalAlterDifference(m_statement);
					}
					else
					{
						throw new NotSupportedException();
					}
					break;

				// Without an old expression the single-definition form is used. With one, its
				// OriginalStatement is cast to CreateTableStatement, which throws
				// InvalidCastException for any other statement kind.
				case StatementType.Alter:
					if (oldExpression == null)
					{
						m_difference = EvalAlterDifference(m_statement);
					}
					else
					{
						m_difference = EvalAlterDifference(sqlGenerator, (CreateTableStatement)oldExpression.OriginalStatement, m_statement);
					}
					break;

				// The drop difference has a non-null OldStatement and a null NewStatement, so a
				// later CreateAlterStatements call on this object finds it mismatched and throws.
				case StatementType.Drop:
					m_difference = EvalDropDifference(m_statement);
					break;

				default:
					throw new NotSupportedException();
			}

			if (m_difference == null)
			{
				return;
			}

			// A rename is registered as creating the new column name and dropping the old one.
			EvalColumnsProvided(m_difference.NewRenamedColumns, StatementType.Create);
			EvalColumnsProvided(m_difference.OldRenamedColumns, StatementType.Drop);

			EvalColumnsProvided(m_difference.ColumnsToAdd, StatementType.Create);

			EvalColumnsProvided(m_difference.ColumnsToDrop, StatementType.Drop);

			// Only the target side of each altered pair is registered, under the Alter type.
			List<ColumnDefinition> columnsToAlter = m_difference.ColumnsToAlter.Select(c => c.Item2).ToList();
			EvalColumnsProvided(columnsToAlter, StatementType.Alter);

			// EvalConstraintsProvided skips constraints without a name, so unnamed ones provide
			// nothing.
			EvalConstraintsProvided(m_difference.ConstraintsToAdd, StatementType.Create);
			EvalConstraintsProvided(m_difference.ConstraintsToDrop, StatementType.Drop);
		}

		/// <summary>
		/// Builds ALTER statements from one definition alone, with no old table to compare against.
		/// Every column that passes CanAlterColumn gets an ALTER COLUMN with its type, collation,
		/// nullability and sparse setting, followed by whichever of its constraints
		/// SelectAlterableConstraints accepts.
		/// </summary>
		protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
		{
			var result = new List<TSqlStatement>();

			TablesDifference difference;
			if (m_difference == null)
			{
				difference = EvalAlterDifference(m_statement);
			}
			else
			{
				// The cached difference must come from the single-definition form of this same
				// statement; a two-statement or drop difference is refused.
				if (m_difference.OldStatement != null || m_difference.NewStatement != m_statement)
				{
					throw new NotSupportedException();
				}

				difference = m_difference;
			}

			// Without a definition there are no columns or constraints to alter, but the table
			// options below are still handled.
			if (m_statement.Definition != null)
			{
				foreach (ColumnDefinition column in m_statement.Definition.ColumnDefinitions)
				{
					// Columns that CanAlterColumn rejected are not in ColumnsToAlter: timestamp,
					// ROWGUIDCOL and computed columns, and columns with a UNIQUE, CHECK, DEFAULT
					// or a foreign key that lists them. With debug comments on, each rejected
					// column leaves a comment line in the script instead.
					if (!difference.HasAlterColumn(column))
					{
						if (options.GenerateDebugComments)
						{
							result.Add(CreateCommentLineFragment(String.Format(Resources.Column___0___can_not_be_altered_Ignored, column.ColumnIdentifier.Value)));
						}

						continue;
					}

					AlterTableAlterColumnStatement alterStatement = BuildAlterColumnStatement(m_statement.SchemaObjectName, column);
					result.Add(alterStatement);

					// Column-level constraints are added right after their column's ALTER COLUMN;
					// null means none of them qualified.
					var alterConstraintsStatement = BuildAlterConstraintStatement(column.Constraints, m_statement);
					if (alterConstraintsStatement != null)
					{
						result.Add(alterConstraintsStatement);
					}
				}

				// Table-level constraints come after all column alters, as one ALTER TABLE ADD.
				var alterTableConstraints = BuildAlterConstraintStatement(m_statement.Definition.TableConstraints, m_statement);
				if (alterTableConstraints != null)
				{
					result.Add(alterTableConstraints);
				}
			}

			// A FILESTREAM_ON setting is reapplied whenever present, since there is no old value
			// to compare it with here.
			if (m_statement.FileStreamOn != null)
			{
				var setFileStreamOn = BuildFileStreamOnStatement(m_statement.FileStreamOn, m_statement);
				result.Add(setFileStreamOn);
			}

			// The FileTable directory option, if the table has one, is reapplied as an ALTER TABLE
			// SET.
			FileTableDirectoryTableOption fileTableDirectoryOption = GetFileTableDirectoryTableOption(m_statement);
			if (fileTableDirectoryOption != null)
			{
				TSqlStatement setFileTableDirectory = BuildFileTableDirectoryStatement(fileTableDirectoryOption, m_statement);
				result.Add(setFileTableDirectory);
			}
			
			// The list, possibly empty, is passed to CreateBatchIfRequired and returned as a
			// one-element array.
			return new TSqlFragment[]
			{
				CreateBatchIfRequired(result.ToArray())
			};
		}

		/// <summary>
		/// Builds the script that turns the old expression's table into this one, and returns
		/// whatever BuildResult returns, which is null when nothing differs.
		/// </summary>
		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
		{
			// The old expression must wrap a CREATE TABLE; its parsed statement is the baseline
			// compared against m_statement.
			var oldCreateTableStatement = (CreateTableStatement)oldExpression.OriginalStatement;

			TablesDifference difference;
			if (m_difference == null)
			{
				difference = EvalAlterDifference(sqlGenerator, oldCreateTableStatement, m_statement);
			}
			else
			{
				// Reference comparison: the cached difference counts only if it was built from
				// these exact two statement objects.
				if (m_difference.OldStatement != oldCreateTableStatement || m_difference.NewStatement != m_statement)
				{
					throw new NotSupportedException();
				}

				difference = m_difference;
			}

			return BuildResult(sqlGenerator, options, difference, oldCreateTableStatement, m_statement);
		}

		/// <summary>
		/// Drops the table by its schema-qualified name; the generator and options are not
		/// consulted.
		/// </summary>
		protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
		{
			var statement = new DropTableStatement();
			statement.Objects.Add(m_statement.SchemaObjectName);

			return new DropTableStatement[]
			{
				statement
			};
		}

		private void EvalColumnsProvided(List<ColumnDefinition> columns, StatementType statementType)
		{
			EvalColumnsProvided(this, m_name, columns, statementType);
		}

		/// <summary>
		/// Registers each column under the given statement type, together with its inline
		/// constraints and its default constraint; EvalConstraintsProvided drops the unnamed ones.
		/// </summary>
		private static void EvalColumnsProvided(BaseExpression expression, SchemaLevelName name, List<ColumnDefinition> columns, StatementType statementType)
		{
			foreach (var column in columns)
			{
				expression.AddProvided(
					new DependentExpression(
						CreateTableElementName(
							statementType, name, ObjectType.TableColumn, column.ColumnIdentifier.Value
							)
						)
					);

				EvalConstraintsProvided(expression, name, column.Constraints, statementType);
				if (column.DefaultConstraint != null)
				{
					EvalConstraintsProvided(expression, name, new List<ConstraintDefinition>{column.DefaultConstraint}, statementType);
				}
			}
		}

		private void EvalColumnsProvided(List<string> columns, StatementType statementType)
		{
			EvalColumnsProvided(this, m_name, columns, statementType);
		}

		/// <summary>
		/// Name-only variant used for renames, where no definition and no constraints are
		/// registered.
		/// </summary>
		private static void EvalColumnsProvided(BaseExpression expression, SchemaLevelName name, List<string> columns, StatementType statementType)
		{
			foreach (var column in columns)
			{
				expression.AddProvided(
					new DependentExpression(
						CreateTableElementName(
							statementType, name, ObjectType.TableColumn, column
							)
						)
					);
			}
		}

		private void EvalConstraintsProvided(IList<ConstraintDefinition> constraints, StatementType statementType)
		{
			EvalConstraintsProvided(this, m_name, constraints, statementType);
		}

		/// <summary>
		/// A null list is treated as empty. Only constraints with an identifier become provided
		/// names, because an unnamed constraint has no name for anything to depend on.
		/// </summary>
		private static void EvalConstraintsProvided(BaseExpression expression, SchemaLevelName name, IList<ConstraintDefinition> constraints, StatementType statementType)
		{
			if (constraints == null)
			{
				return;
			}

			foreach (var constraint in constraints)
			{
				if (constraint.ConstraintIdentifier != null)
				{
					expression.AddProvided(
						new DependentExpression(
							CreateTableElementName(
								statementType, name, ObjectType.TableConstraint, constraint.ConstraintIdentifier.Value
								)
							)
						);
				}
			}
		}

		/// <summary>
		/// Single-definition difference: OldStatement is null, and every alterable column is listed
		/// as an alter pair with a null old side. The constraints that SelectAlterableConstraints
		/// accepts, from those columns and from the table level, go to ConstraintsToAdd; nothing is
		/// dropped or renamed here.
		/// </summary>
		private static TablesDifference EvalAlterDifference(CreateTableStatement statement)
		{
			var result = new TablesDifference(null, statement);

			if (statement.Definition == null)
			{
				return result;
			}

			foreach (var column in statement.Definition.ColumnDefinitions)
			{
				if (CanAlterColumn(column))
				{
					result.ColumnsToAlter.Add(new Tuple<ColumnDefinition, ColumnDefinition>(null, column));
					IList<ConstraintDefinition> addConstraints = SelectAlterableConstraints(column.Constraints, statement);
					if (addConstraints != null)
					{
						result.ConstraintsToAdd.AddRange(addConstraints);
					}
				}
			}

			IList<ConstraintDefinition> tableConstraints = SelectAlterableConstraints(statement.Definition.TableConstraints, statement);
			if (tableConstraints != null)
			{
				result.ConstraintsToAdd.AddRange(tableConstraints);
			}

			return result;
		}

		/// <summary>
		/// Two-definition difference, with columns matched by exact name. Columns that disappear
		/// are dropped unless they were renamed, and new names are added unless they are rename
		/// targets. Columns present on both sides, or joined by a rename, become alter pairs whose
		/// inline and default constraints are compared. Table-level constraints are compared last
		/// through the same ConstraintsHandler path, with no owning column.
		/// </summary>
		private static TablesDifference EvalAlterDifference(ISqlGenerator sqlGenerator, CreateTableStatement oldStatement, CreateTableStatement newStatement)
		{
			TablesDifference result = new TablesDifference(oldStatement, newStatement);

			// A missing Definition on either side counts as an empty column list; for example, a
			// new definition without one drops every old column.
			IList<ColumnDefinition> oldColumns;
			if (oldStatement.Definition != null)
			{
				oldColumns = oldStatement.Definition.ColumnDefinitions;
			}
			else
			{
				oldColumns = new List<ColumnDefinition>();
			}

			IList<ColumnDefinition> newColumns;
			if (newStatement.Definition != null)
			{
				newColumns = newStatement.Definition.ColumnDefinitions;
			}
			else
			{
				newColumns = new List<ColumnDefinition>();
			}


			//detect column renaming
			if (newColumns.Count == oldColumns.Count)
			{
				// Columns are paired by position, so a rename is detected only when both tables
				// have the same column count and a changed name sits at the same index with an
				// otherwise identical definition. For example, old (Id int, Nm varchar(10)) and
				// new (Id int, Name varchar(10)) give the rename Nm to Name. Adding a third column
				// at the same time turns this into a drop of Nm and an add of Name.
				for (int i = 0; i < newColumns.Count; i++ )
				{
					string oldName = oldColumns[i].ColumnIdentifier.Value;
					string newName = newColumns[i].ColumnIdentifier.Value;

					if (!oldName.Equals(newName, StringComparison.Ordinal))
					{
						if (CanBeRenamed(sqlGenerator, oldColumns[i], newColumns[i]))
						{
							result.OldRenamedColumns.Add(oldName);
							result.NewRenamedColumns.Add(newName);
						}
					}
				}
			}

			// ToDictionary throws on duplicate column names. Lookups here are case-sensitive,
			// like the rename check above.
			var oldDifferCols = oldColumns.ToDictionary(c => c.ColumnIdentifier.Value, v => v);
			var newDifferCols = newColumns.ToDictionary(c => c.ColumnIdentifier.Value, v => v);

			// An old column whose name is gone is dropped together with its inline constraints,
			// unless it was the source of a rename.
			foreach (var oldColumn in oldColumns)
			{
				string column = oldColumn.ColumnIdentifier.Value;
				if (oldDifferCols.ContainsKey(column) && !newDifferCols.ContainsKey(column))
				{
					if (!result.OldRenamedColumns.Contains(column))
					{
						result.ColumnsToDrop.Add(oldColumn);
						result.ConstraintsToDrop.AddRange(oldColumn.Constraints);
					}
				}
			}

			foreach (var newColumn in newColumns)
			{
				string column = newColumn.ColumnIdentifier.Value;

				// index is the column's position in the rename lists; a rename target is paired
				// with its old column through the OldRenamedColumns entry at the same index.
				int index = result.NewRenamedColumns.IndexOf(column);
				if (index >= 0 || oldDifferCols.ContainsKey(column))
				{
					if (newDifferCols.ContainsKey(column))
					{
						ColumnDefinition oldColumn;
						if (index >= 0)
						{
							// For example, with the rename Nm to Name recorded at index 0, the new
							// column Name is paired with oldDifferCols["Nm"].
							oldColumn = oldDifferCols[result.OldRenamedColumns[index]];
						}
						else
						{
							oldColumn = oldDifferCols[column];
						}

						result.ColumnsToAlter.Add(new Tuple<ColumnDefinition, ColumnDefinition>(oldColumn, newColumn));

						// Inline constraint differences go through ConstraintsHandler with the new
						// column as owner. Nullability changes are therefore left to ALTER COLUMN,
						// and column-level UNIQUE and DEFAULT constraints are rebuilt against this
						// column.
						AppendConstraintsChanges(sqlGenerator, newColumn, oldColumn.Constraints, newColumn.Constraints, result.ConstraintsToDrop, result.ConstraintsToAdd);

						// The default constraint is held apart from Constraints and is compared on
						// its own. A change drops the old default and adds a copy of the new one
						// with its Column filled in, so it can be added at table level.
						if (!ValuesEqual(sqlGenerator, oldColumn.DefaultConstraint, newColumn.DefaultConstraint))
						{
							if (oldColumn.DefaultConstraint != null)
							{
								result.ConstraintsToDrop.Add(oldColumn.DefaultConstraint);
							}
							if (newColumn.DefaultConstraint != null)
							{
								ConstraintDefinition constraint = CreateConstraintIfRequired(newColumn, newColumn.DefaultConstraint);
								if (constraint != null)
								{
									result.ConstraintsToAdd.Add(constraint);
								}
							}
						}
					}
				}
				else if (!oldDifferCols.ContainsKey(column))
				{
					// Reached only for names absent from the old table; such columns end up
					// together in one ALTER TABLE ADD.
					if (newDifferCols.ContainsKey(column))
					{
						if (!result.NewRenamedColumns.Contains(column))
						{
							result.ColumnsToAdd.Add(newColumn);
						}
					}
				}
			}


			IList<ConstraintDefinition> oldTableConstraints;
			if (oldStatement.Definition != null)
			{
				oldTableConstraints = oldStatement.Definition.TableConstraints;
			}
			else
			{
				oldTableConstraints = new List<ConstraintDefinition>();
			}

			IList<ConstraintDefinition> newTableConstraints;
			if (newStatement.Definition != null)
			{
				newTableConstraints = newStatement.Definition.TableConstraints;
			}
			else
			{
				newTableConstraints = new List<ConstraintDefinition>();
			}

			// Table-level constraints have no owning column, so they are added and dropped as
			// declared.
			AppendConstraintsChanges(sqlGenerator, null, oldTableConstraints, newTableConstraints, result.ConstraintsToDrop, result.ConstraintsToAdd);

			return result;
		}

		/// <summary>
		/// Drop difference: every column and table-level constraint of the old definition is listed
		/// for dropping, and NewStatement is null.
		/// </summary>
		private TablesDifference EvalDropDifference(CreateTableStatement oldStatement)
		{
			var result = new TablesDifference(oldStatement, null);

			IList<ColumnDefinition> columns;
			if (oldStatement.Definition != null)
			{
				columns = oldStatement.Definition.ColumnDefinitions;
			}
			else
			{
				columns = new List<ColumnDefinition>();
			}

			result.ColumnsToDrop.AddRange(columns);

			IList<ConstraintDefinition> constraints;
			if (oldStatement.Definition != null)
			{
				constraints = oldStatement.Definition.TableConstraints;
			}
			else
			{
				constraints = new List<ConstraintDefinition>();
			}

			result.ConstraintsToDrop.AddRange(constraints);

			return result;
		}

		/// <summary>
		/// Assembles the two-definition script, and the order matters. Renames come first so that
		/// the ALTER COLUMN statements, which name the new column, can find it. Constraint drops
		/// come before column drops and before constraint adds, so a constraint changed under the
		/// same name is removed before it is re-added. Returns null when nothing changes, a lone
		/// FILESTREAM_ON statement when only that changed, and otherwise the batch followed by that
		/// statement if there is one.
		/// </summary>
		private static TSqlFragment[] BuildResult(ISqlGenerator sqlGenerator, BuildOptions options, TablesDifference diff, CreateTableStatement oldStatement, CreateTableStatement newStatement)
		{
			var sqlStatements = new List<TSqlStatement>();
			var alterTableStatements = new List<TSqlStatement>();

			// Alter statements are collected first but emitted after the renames.
			foreach (Tuple<ColumnDefinition, ColumnDefinition> changed in diff.ColumnsToAlter)
			{
				List<TSqlStatement> alterColumnStatements = BuildAlterColumnStatements(sqlGenerator, newStatement.SchemaObjectName, changed.Item1, changed.Item2);
				alterTableStatements.AddRange(alterColumnStatements);
			}


			if (diff.OldRenamedColumns.Count > 0)
			{
				sqlStatements.AddRange(BuildRenameStatements(sqlGenerator, newStatement.SchemaObjectName, diff.OldRenamedColumns, diff.NewRenamedColumns));
			}

			sqlStatements.AddRange(alterTableStatements);

			if (diff.ConstraintsToDrop.Count > 0)
			{
				List<TSqlStatement> dropConstraintStatement = BuildDropConstraintStatement(newStatement.SchemaObjectName, diff.ConstraintsToDrop, options);
				sqlStatements.AddRange(dropConstraintStatement);
			}

			// All new columns go into one ALTER TABLE ADD, after the constraint drops.
			if (diff.ColumnsToAdd.Count > 0)
			{
				AlterTableAddTableElementStatement addColumnStatement = BuildAddColumnStatement(newStatement.SchemaObjectName, diff.ColumnsToAdd);
				sqlStatements.Add(addColumnStatement);
			}

			// CanDropColumn checks each column against the new definition's table-level foreign
			// keys.
			if (diff.ColumnsToDrop.Count > 0)
			{
				List<TSqlStatement> dropColumnsStatements = BuildDropColumnStatements(newStatement.SchemaObjectName, diff.ColumnsToDrop, newStatement.Definition.TableConstraints, options);
				sqlStatements.AddRange(dropColumnsStatements);
			}

			// The FILESTREAM_ON change is kept out of the batch and returned as its own fragment
			// after it; BuildFileStreamOnStatement writes a removed setting with the literal NULL.
			TSqlStatement setFileStreamOnStatement = null;
			if (!ValuesEqual(oldStatement.FileStreamOn, newStatement.FileStreamOn))
			{
				setFileStreamOnStatement = BuildFileStreamOnStatement(newStatement.FileStreamOn, newStatement);
			}

			// Constraint additions come after all column adds and drops, so a new constraint can
			// refer to a column added in the same script.
			if (diff.ConstraintsToAdd.Count > 0)
			{
				AlterTableAddTableElementStatement constraintsStatement = BuildAddConstraintStatement(newStatement.SchemaObjectName, diff.ConstraintsToAdd);
				sqlStatements.Add(constraintsStatement);
			}

			FileTableDirectoryTableOption oldFileTableDirectory = GetFileTableDirectoryTableOption(oldStatement);
			FileTableDirectoryTableOption newFileTableDirectory = GetFileTableDirectoryTableOption(newStatement);

			// Only a FileTable directory option present on the new table is scripted; an option
			// that disappears produces no statement.
			if (!ValuesEqual(sqlGenerator, oldFileTableDirectory, newFileTableDirectory) && newFileTableDirectory != null)
			{
				TSqlStatement setFileTableDirectory = BuildFileTableDirectoryStatement(newFileTableDirectory, newStatement);
				sqlStatements.Add(setFileTableDirectory);
			}

			// At most FILESTREAM_ON changed, so no batch is built.
			if (sqlStatements.Count == 0)
			{
				if (setFileStreamOnStatement == null)
				{
					return null;
				}

				return new TSqlStatement[] { setFileStreamOnStatement };
			}

			TSqlFragment batch = CreateBatchIfRequired(sqlStatements.ToArray());

			if (setFileStreamOnStatement == null)
			{
				return new TSqlFragment[] { batch };
			}

			return new TSqlFragment[] { batch, setFileStreamOnStatement };
		}

		/// <summary>
		/// Emits one EXEC sp_rename per rename pair, with three string parameters: the rendered
		/// table name joined by a dot to the old column name, the new column name, and 'COLUMN'.
		/// For example, the pair Nm/Name gives the table text plus ".Nm", then "Name", then
		/// "COLUMN".
		/// </summary>
		private static TSqlStatement[] BuildRenameStatements(ISqlGenerator sqlGenerator, SchemaObjectName schemaObjectName, List<string> oldRenamedColumns, List<string> newRenamedColumns)
		{
			var statements = new List<TSqlStatement>();

			for (int i = 0; i < oldRenamedColumns.Count; i ++)
			{
				ExecuteStatement renameStatement = CreateProcedureExecuteStatement(
					PROC_RENAME,
					null
					);

				// The generated table text is trimmed of newline characters so it can sit inside
				// the first string literal; it is regenerated on each pass of the loop.
				string tableName = BuildSqlFragmentString(sqlGenerator, schemaObjectName).Trim(Environment.NewLine.ToCharArray());
				AddParameter(renameStatement, String.Format("{0}.{1}", tableName, oldRenamedColumns[i]));

				AddParameter(renameStatement, newRenamedColumns[i]);
				AddParameter(renameStatement, "COLUMN");

				statements.Add(renameStatement);
			}

			return statements.ToArray();
		}

		/// <summary>
		/// Appends a string-literal argument; the arguments are positional, so the order of calls
		/// fixes their meaning.
		/// </summary>
		private static void AddParameter(ExecuteStatement executeStatement, string value)
		{
			IList<ExecuteParameter> parameters = executeStatement.ExecuteSpecification.ExecutableEntity.Parameters;

			parameters.Add(
				new ExecuteParameter()
				{
					ParameterValue = new StringLiteral
						{
							 Value = value
						}
				}
				);
		}

		/// <summary>
		/// A positional pair counts as a rename only when everything but the name matches: data
		/// type, collation, computed expression, default, identity, inline index, PERSISTED,
		/// ROWGUIDCOL and storage options.
		/// </summary>
		private static bool CanBeRenamed(ISqlGenerator sqlGenerator, ColumnDefinition oldColumn, ColumnDefinition newColumn)
		{
			if (!ValuesEqual(sqlGenerator, oldColumn.DataType, newColumn.DataType))
			{
				return false;
			}

			if (!ValuesEqual(oldColumn.Collation, newColumn.Collation))
			{
				return false;
			}

			if (!ValuesEqual(sqlGenerator, oldColumn.ComputedColumnExpression, newColumn.ComputedColumnExpression))
			{
				return false;
			}

			if (!ValuesEqual(sqlGenerator, oldColumn.DefaultConstraint, newColumn.DefaultConstraint))
			{
				return false;
			}

			if (!ValuesEqual(sqlGenerator, oldColumn.IdentityOptions, newColumn.IdentityOptions))
			{
				return false;
			}

			if (!ValuesEqual(sqlGenerator, oldColumn.Index, newColumn.Index))
			{
				return false;
			}

			if (oldColumn.IsPersisted != newColumn.IsPersisted)
			{
				return false;
			}

			if (oldColumn.IsRowGuidCol != newColumn.IsRowGuidCol)
			{
				return false;
			}

			if (!ValuesEqual(oldColumn.StorageOptions, newColumn.StorageOptions))
			{
				return false;
			}

			// The list named addedConstraints is passed in the drop position of
			// AppendConstraintsChanges, so it collects what the handler would drop. If any of
			// those has no name, other than a nullability constraint, the pair is not treated as a
			// rename; BuildDropConstraintStatement cannot script a drop for an unnamed constraint.
			var removedConstraints = new List<ConstraintDefinition>();
			var addedConstraints = new List<ConstraintDefinition>();

			AppendConstraintsChanges(sqlGenerator, newColumn, oldColumn.Constraints, newColumn.Constraints, addedConstraints, removedConstraints);
			if (addedConstraints.Where(c => !(c is NullableConstraintDefinition)).Any(c => c.ConstraintIdentifier == null))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Both null counts as equal, and exactly one null as different; otherwise NOT FOR
		/// REPLICATION, seed and increment must all match.
		/// </summary>
		internal static bool ValuesEqual(ISqlGenerator sqlGenerator, IdentityOptions identityOptions1, IdentityOptions identityOptions2)
		{
			if (identityOptions1 == null || identityOptions2 == null)
			{
				return (identityOptions1 == identityOptions2);
			}

			if (identityOptions1.IsIdentityNotForReplication != identityOptions2.IsIdentityNotForReplication)
			{
				return false;
			}

			if (!ValuesEqual(sqlGenerator, identityOptions1.IdentitySeed, identityOptions2.IdentitySeed))
			{
				return false;
			}

			if (!ValuesEqual(sqlGenerator, identityOptions1.IdentityIncrement, identityOptions2.IdentityIncrement))
			{
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Returns the first FileTable directory option among the table options, or null when there
		/// are no options or none of that kind.
		/// </summary>
		private static FileTableDirectoryTableOption GetFileTableDirectoryTableOption(CreateTableStatement oldStatement)
		{
			if (oldStatement.Options == null)
			{
				return null;
			}

			return oldStatement
				.Options
				.Where(o => o is FileTableDirectoryTableOption)
				.Select(o => (FileTableDirectoryTableOption)o)
				.FirstOrDefault();
		}

		/// <summary>
		/// Decides whether a column can be scripted with ALTER COLUMN. Timestamp columns, columns
		/// with a DEFAULT, columns with an inline UNIQUE or CHECK, and columns with an inline
		/// foreign key that lists them are refused. ROWGUIDCOL and computed columns are refused
		/// unless the matching ignore flag is set, which BuildAlterColumnStatements does while it
		/// is changing that very attribute.
		/// </summary>
		private static bool CanAlterColumn(ColumnDefinition column, bool ignoreRowGuidCol = false, bool ignoreComputed = false)
		{
			if (IsTimeStamp(column.DataType))
			{
				return false;
			}

			if (!ignoreRowGuidCol && column.IsRowGuidCol)
			{
				return false;
			}

			if (!ignoreComputed && column.ComputedColumnExpression != null)
			{
				return false;
			}

			if (column.Constraints.Count > 0)
			{
				UniqueConstraintDefinition unique = SelectConstraintType<UniqueConstraintDefinition>(column.Constraints);

				if (unique != null)
				{
					return false;
				}

				CheckConstraintDefinition check = SelectConstraintType<CheckConstraintDefinition>(column.Constraints);
				if (check != null)
				{
					return false;
				}
			}

			if (column.DefaultConstraint != null)
			{
				return false;
			}

			if (column.Constraints.Count > 0)
			{
				// SelectConstraintType yields only the first inline foreign key, and the column is
				// refused if that key lists it.
				ForeignKeyConstraintDefinition foreignKey = SelectConstraintType<ForeignKeyConstraintDefinition>(column.Constraints);

				if (foreignKey != null)
				{
					if (foreignKey.Columns.Where(c => ValuesEqual(c, column.ColumnIdentifier, false)).FirstOrDefault() != null)
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// True only if every identifier names a column in the list, matched through ValuesEqual
		/// with true as third argument, and that column passes CanAlterColumn. One unknown name
		/// refuses the whole set, and an empty list yields true.
		/// </summary>
		private static bool CanAlterColumns(IList<ColumnDefinition> columnDefinitions, IList<Identifier> columns)
		{
			foreach (Identifier col in columns)
			{
				ColumnDefinition foundCol =
				  columnDefinitions
				  .Where(cd => ValuesEqual(cd.ColumnIdentifier, col, true))
				  .FirstOrDefault();

				if (foundCol == null || !CanAlterColumn(foundCol))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Callers use this to keep timestamp columns out of every ALTER COLUMN path; a null type
		/// reference returns false.
		/// </summary>
		private static bool IsTimeStamp(DataTypeReference dataType)
		{
			if (dataType == null)
			{
				return false;
			}

			SchemaObjectName name = dataType.Name;

			// Only an unqualified 'timestamp', in any letter case, is recognised.
			return
				name.ServerIdentifier == null &&
				name.DatabaseIdentifier == null &&
				name.SchemaIdentifier == null &&
				name.BaseIdentifier != null &&
				name.BaseIdentifier.Value.Equals("timestamp", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Returns the first constraint of type T, or null; later ones of the same type are not
		/// looked at.
		/// </summary>
		private static T SelectConstraintType<T>(IList<ConstraintDefinition> constraints) where T : ConstraintDefinition
		{
			return
				constraints
				.Where(c => c is T)
				.Select(c => (T)c)
				.FirstOrDefault();
		}

		/// <summary>
		/// Reads nullability from the first NULL or NOT NULL constraint. Returns null when the
		/// column declares none, which lets callers tell an unspecified nullability apart from
		/// NULL.
		/// </summary>
		internal static AlterTableAlterColumnOption? GetNullColumnOption(ColumnDefinition column)
		{
			NullableConstraintDefinition nullable =
					column.Constraints
					.Where(c => c is NullableConstraintDefinition)
					.Select(c => (c as NullableConstraintDefinition))
					.FirstOrDefault();

			if (nullable == null)
			{
				return null;
			}

			return (nullable.Nullable) ? AlterTableAlterColumnOption.Null : AlterTableAlterColumnOption.NotNull;
		}

		/// <summary>
		/// Sets storage options on the statement only when the column has them, copying just the
		/// sparse option.
		/// </summary>
		private static void TrySetSparse(AlterTableAlterColumnStatement statement, ColumnDefinition column)
		{
			SparseColumnOption? sparse = GetSparse(column);
			if (sparse != null)
			{
				statement.StorageOptions = new ColumnStorageOptions
				{
					SparseOption = sparse.Value
				};
			}
		}

		/// <summary>
		/// Null when the column has no storage options at all; the comparisons in
		/// BuildAlterColumnStatements treat that as different from any explicit sparse option.
		/// </summary>
		internal static SparseColumnOption? GetSparse(ColumnDefinition column)
		{
			if (column.StorageOptions != null)
			{
				return column.StorageOptions.SparseOption;
			}

			return null;
		}

		/// <summary>
		/// Shared by GetKey and GetMatchingValue so that both sides of a comparison are keyed the
		/// same way.
		/// </summary>
		private static string ConstraintKey(ISqlGenerator sqlGenerator, ConstraintDefinition constraint)
		{
			if (constraint.ConstraintIdentifier != null)
			{
				return constraint.ConstraintIdentifier.Value;
			}

			return BuildSqlFragmentString(sqlGenerator, constraint);
		}

		/// <summary>
		/// newColumn is the owner handed to ConstraintsHandler, and is null for table-level lists.
		/// SelectChanges walks both lists and calls the handler, which appends into dropConstraints
		/// and addConstraints.
		/// </summary>
		internal static void AppendConstraintsChanges(
			ISqlGenerator sqlGenerator, ColumnDefinition newColumn, IList<ConstraintDefinition> oldConstraints, IList<ConstraintDefinition> newConstraints,
			IList<ConstraintDefinition> dropConstraints, IList<ConstraintDefinition> addConstraints)
		{
			var handler = new ConstraintsHandler(sqlGenerator, newColumn, addConstraints, dropConstraints);

			SelectChanges(oldConstraints, newConstraints, handler);
		}

		/// <summary>
		/// Prepares a constraint for ALTER TABLE ADD or DROP outside its column. UNIQUE and PRIMARY
		/// KEY become new objects with an explicit column list, and DEFAULT gets its target column
		/// filled in. Nullability returns null because it is not handled as a separate constraint,
		/// and any other kind is returned unchanged.
		/// </summary>
		internal static ConstraintDefinition CreateConstraintIfRequired(ColumnDefinition column, ConstraintDefinition constraint)
		{
			if (constraint is UniqueConstraintDefinition)
			{
				var cast = (UniqueConstraintDefinition)constraint;

				var unique = new UniqueConstraintDefinition
					{
						 ConstraintIdentifier = cast.ConstraintIdentifier,
						 Clustered = cast.Clustered,
						 FileStreamOn = cast.FileStreamOn,
						 IndexType = cast.IndexType,
						 IsPrimaryKey = cast.IsPrimaryKey,
						 OnFileGroupOrPartitionScheme = cast.OnFileGroupOrPartitionScheme
					};

				// An empty column list is filled with the owning column. For example, Id int
				// CONSTRAINT PK_T PRIMARY KEY becomes PK_T over (Id), so it can stand alone at
				// table level.
				if (cast.Columns.Count == 0)
				{
					unique.Columns.Add(
						new ColumnWithSortOrder
						{
							Column = new ColumnReferenceExpression
							{
								MultiPartIdentifier = new MultiPartIdentifier
								{
									Identifiers =
									{
										column.ColumnIdentifier
									}
								}
							}
						}
					);
				}
				else
				{
					foreach (var col in cast.Columns)
					{
						unique.Columns.Add(col);
					}
				}

				if (cast.IndexOptions.Count > 0)
				{
					foreach (var option in cast.IndexOptions)
					{
						unique.IndexOptions.Add(option);
					}
				}

				return unique;
			}

			if (constraint is DefaultConstraintDefinition)
			{
				var cast = (DefaultConstraintDefinition)constraint;

				// A column already named on the constraint takes precedence; otherwise the owning
				// column is used, because a table-level ADD DEFAULT needs a FOR column.
				var def = new DefaultConstraintDefinition
					{
						ConstraintIdentifier = cast.ConstraintIdentifier,
						Column = cast.Column ?? column.ColumnIdentifier,
						Expression = cast.Expression,
						WithValues = cast.WithValues
					};

				return def;
			}

			// Nullability is expressed through the ALTER COLUMN option, so no constraint is
			// produced for it.
			if (constraint is NullableConstraintDefinition)
			{
				return null;
			}

			return constraint;
		}

		/// <summary>
		/// ALTER COLUMN for the single-definition path: type and collation are always set,
		/// nullability only when declared, and the sparse option only when storage options exist.
		/// </summary>
		internal static AlterTableAlterColumnStatement BuildAlterColumnStatement(SchemaObjectName schemaObjectName, ColumnDefinition column)
		{
			var statement = BuildAlterTableAlterColumnStatement(schemaObjectName, column.ColumnIdentifier);
			statement.DataType = column.DataType;
			statement.Collation = column.Collation;

			AlterTableAlterColumnOption? nullOption = GetNullColumnOption(column);
			if (nullOption != null)
			{ 
				statement.AlterTableAlterColumnOption = nullOption.Value;
			}

			TrySetSparse(statement, column);

			return statement;
		}

		/// <summary>
		/// Filters constraints down to those that can be added with ALTER: foreign keys whose
		/// columns are all alterable, every CHECK, and UNIQUE or PRIMARY KEY whose single-part
		/// column names are all alterable. Other kinds are left out. It reads statement.Definition
		/// without a null check, and each caller here has already checked it.
		/// </summary>
		private static IList<ConstraintDefinition> SelectAlterableConstraints(IList<ConstraintDefinition> tableConstraints, CreateTableStatement statement)
		{
			var constraints = new List<ConstraintDefinition>();

			foreach (ConstraintDefinition constraint in tableConstraints)
			{
				if (constraint is ForeignKeyConstraintDefinition)
				{
					var cast = (ForeignKeyConstraintDefinition)constraint;
					if (CanAlterColumns(statement.Definition.ColumnDefinitions, cast.Columns))
					{
						constraints.Add(cast);
					}
				}
				else if (constraint is CheckConstraintDefinition)
				{
					var cast = (CheckConstraintDefinition)constraint;
					// An empty identifier list makes CanAlterColumns return true, so a CHECK
					// constraint is never filtered out.
					if (CanAlterColumns(statement.Definition.ColumnDefinitions, new List<Identifier>()))
					{
						constraints.Add(cast);
					}
				}
				else if (constraint is UniqueConstraintDefinition)
				{
					var cast = (UniqueConstraintDefinition)constraint;
					// Multi-part column references are skipped, so they never block the
					// constraint.
					var columns = cast.Columns
						.Where(c => c.Column.MultiPartIdentifier.Count == 1)
						.Select(c => c.Column.MultiPartIdentifier.Identifiers[0])
						.ToList();

					if (CanAlterColumns(statement.Definition.ColumnDefinitions, columns))
					{
						constraints.Add(cast);
					}
				}
			}

			return constraints;
		}

		/// <summary>
		/// Builds the attribute changes for one old/new column pair. Removals of ROWGUIDCOL,
		/// SPARSE, PERSISTED and NOT FOR REPLICATION come first, then one ALTER COLUMN for type,
		/// collation or nullability, then the matching additions. For example, a column gaining
		/// SPARSE and changing from int to bigint yields ALTER COLUMN bigint followed by ADD
		/// SPARSE.
		/// </summary>
		internal static List<TSqlStatement> BuildAlterColumnStatements(ISqlGenerator sqlGenerator, SchemaObjectName schemaObjectName, ColumnDefinition oldColumn, ColumnDefinition newColumn)
		{
			var dropStatements = new List<TSqlStatement>();
			var addStatements = new List<TSqlStatement>();

			// Set once ROWGUIDCOL is being toggled, so the later CanAlterColumn checks ignore the
			// old column's ROWGUIDCOL flag. For example, a column losing ROWGUIDCOL and changing
			// nullability gets DROP ROWGUIDCOL and then its ALTER COLUMN.
			bool ignoreRowGuidCol = false;
			if (CanAlterColumn(oldColumn, true) && !IsTimeStamp(newColumn.DataType) && newColumn.ComputedColumnExpression == null && oldColumn.IsRowGuidCol != newColumn.IsRowGuidCol)
			{
				if (newColumn.IsRowGuidCol)
				{
					var alters = BuildAddRowGuidColStatements(schemaObjectName, newColumn.ColumnIdentifier);
					addStatements.AddRange(alters);
				}
				else
				{
					var alters = BuildDropRowGuidColStatements(schemaObjectName, oldColumn.ColumnIdentifier);
					dropStatements.AddRange(alters);
				}

				ignoreRowGuidCol = true;
			}

			SparseColumnOption? oldSparse = GetSparse(oldColumn);
			SparseColumnOption? newSparse = GetSparse(newColumn);

			// Any difference counts, including null against an explicit option; only a new SPARSE
			// produces an add, and every other change produces a drop.
			if (oldSparse != newSparse && CanAlterColumn(oldColumn, ignoreRowGuidCol, false) && !IsTimeStamp(newColumn.DataType) && newColumn.ComputedColumnExpression == null)
			{
				if (newSparse != null && newSparse.Value == SparseColumnOption.Sparse)
				{
					var alters = BuildAddSparseStatements(schemaObjectName, newColumn.ColumnIdentifier);
					addStatements.AddRange(alters);
				}
				else
				{
					var alters = BuildDropSparseStatements(schemaObjectName, oldColumn.ColumnIdentifier);
					dropStatements.AddRange(alters);
				}
			}

			// PERSISTED applies to computed columns, so the computed-column refusal is lifted here
			// by passing ignoreComputed as true.
			if (oldColumn.IsPersisted != newColumn.IsPersisted && CanAlterColumn(oldColumn, ignoreRowGuidCol, true) && !IsTimeStamp(newColumn.DataType))
			{
				if (newColumn.IsPersisted)
				{
					var alters = BuildAddPersistedStatements(schemaObjectName, newColumn.ColumnIdentifier);
					addStatements.AddRange(alters);
				}
				else
				{
					var alters = BuildDropPersistedStatements(schemaObjectName, oldColumn.ColumnIdentifier);
					dropStatements.AddRange(alters);
				}
			}

			// Missing identity options count as not NOT FOR REPLICATION; this change is scripted
			// without a CanAlterColumn check.
			bool oldNotForReplication = (oldColumn.IdentityOptions != null) ? oldColumn.IdentityOptions.IsIdentityNotForReplication : false;
			bool newNotForReplication = (newColumn.IdentityOptions != null) ? newColumn.IdentityOptions.IsIdentityNotForReplication : false;

			if (oldNotForReplication != newNotForReplication)
			{
				if (newNotForReplication)
				{
					var alters = BuildAddNotForReplicationStatements(schemaObjectName, newColumn.ColumnIdentifier);
					addStatements.AddRange(alters);
				}
				else
				{
					var alters = BuildDropNotForReplicationStatements(schemaObjectName, oldColumn.ColumnIdentifier);
					dropStatements.AddRange(alters);
				}
			}

			// Type, collation and nullability are compared together, and one ALTER COLUMN covers
			// all three; it is placed after the removals.
			if (!ValuesEqualPartial(sqlGenerator, oldColumn, newColumn) && CanAlterColumn(oldColumn, ignoreRowGuidCol, false) && !IsTimeStamp(newColumn.DataType) && newColumn.ComputedColumnExpression == null)
			{
				AlterTableAlterColumnStatement alter = BuildAlterColumnStatement(schemaObjectName, oldColumn, newColumn);
				dropStatements.Add(alter);
			}

			// Additions are appended last, so the returned list reads removals, then ALTER COLUMN,
			// then additions.
			dropStatements.AddRange(addStatements);

			return dropStatements;
		}

		private static AlterTableAlterColumnStatement BuildAlterTableAlterColumnStatement(SchemaObjectName schemaObjectName, Identifier columnIdentifier)
		{
			return
				new AlterTableAlterColumnStatement
				{
					SchemaObjectName = schemaObjectName,
					ColumnIdentifier = columnIdentifier
				};
		}

		internal static AlterTableAlterColumnStatement[] BuildAddPersistedStatements(SchemaObjectName schemaObjectName, params Identifier[] columnIdentifiers)
		{
			return BuildAlterTableAlterColumnStatementWithAction(schemaObjectName, columnIdentifiers, AlterTableAlterColumnOption.AddPersisted);
		}

		internal static AlterTableAlterColumnStatement[] BuildDropPersistedStatements(SchemaObjectName schemaObjectName, params Identifier[] columnIdentifiers)
		{
			return BuildAlterTableAlterColumnStatementWithAction(schemaObjectName, columnIdentifiers, AlterTableAlterColumnOption.DropPersisted);
		}

		internal static AlterTableAlterColumnStatement[] BuildAddNotForReplicationStatements(SchemaObjectName schemaObjectName, params Identifier[] columnIdentifiers)
		{
			return BuildAlterTableAlterColumnStatementWithAction(schemaObjectName, columnIdentifiers, AlterTableAlterColumnOption.AddNotForReplication);
		}

		internal static AlterTableAlterColumnStatement[] BuildDropNotForReplicationStatements(SchemaObjectName schemaObjectName, params Identifier[] columnIdentifiers)
		{
			return BuildAlterTableAlterColumnStatementWithAction(schemaObjectName, columnIdentifiers, AlterTableAlterColumnOption.DropNotForReplication);
		}

		internal static AlterTableAlterColumnStatement[] BuildAddRowGuidColStatements(SchemaObjectName schemaObjectName, params Identifier[] columnIdentifiers)
		{
			return BuildAlterTableAlterColumnStatementWithAction(schemaObjectName, columnIdentifiers, AlterTableAlterColumnOption.AddRowGuidCol);
		}

		internal static AlterTableAlterColumnStatement[] BuildDropRowGuidColStatements(SchemaObjectName schemaObjectName, params Identifier[] columnIdentifiers)
		{
			return BuildAlterTableAlterColumnStatementWithAction(schemaObjectName, columnIdentifiers, AlterTableAlterColumnOption.DropRowGuidCol);
		}

		internal static AlterTableAlterColumnStatement[] BuildAddSparseStatements(SchemaObjectName schemaObjectName, params Identifier[] columnIdentifiers)
		{
			return BuildAlterTableAlterColumnStatementWithAction(schemaObjectName, columnIdentifiers, AlterTableAlterColumnOption.AddSparse);
		}

		internal static AlterTableAlterColumnStatement[] BuildDropSparseStatements(SchemaObjectName schemaObjectName, params Identifier[] columnIdentifiers)
		{
			return BuildAlterTableAlterColumnStatementWithAction(schemaObjectName, columnIdentifiers, AlterTableAlterColumnOption.DropSparse);
		}

		/// <summary>
		/// Produces one ALTER COLUMN per identifier, each carrying only the given action; an empty
		/// array yields an empty result.
		/// </summary>
		private static AlterTableAlterColumnStatement[] BuildAlterTableAlterColumnStatementWithAction(SchemaObjectName schemaObjectName, Identifier[] columnIdentifiers, AlterTableAlterColumnOption action)
		{
			var statements = new List<AlterTableAlterColumnStatement>();
			foreach (var identifier in columnIdentifiers)
			{
				var statement = BuildAlterTableAlterColumnStatement(schemaObjectName, identifier);
				statement.AlterTableAlterColumnOption = action;

				statements.Add(statement);
			}
			return statements.ToArray();
		}

		/// <summary>
		/// ALTER COLUMN for a pair: type and collation come from the new column. Nullability comes
		/// from the new column, or from the old one when the new one declares none. The sparse
		/// setting is copied from the old column, since BuildAlterColumnStatements emits sparse
		/// changes as separate ADD or DROP SPARSE statements.
		/// </summary>
		private static AlterTableAlterColumnStatement BuildAlterColumnStatement(SchemaObjectName schemaObjectName, ColumnDefinition oldColumn, ColumnDefinition newColumn)
		{
			var statement = BuildAlterTableAlterColumnStatement(schemaObjectName, newColumn.ColumnIdentifier);
			statement.DataType = newColumn.DataType;
			statement.Collation = newColumn.Collation;

			AlterTableAlterColumnOption? nullOption = GetNullColumnOption(newColumn);
			if (nullOption == null)
			{
				AlterTableAlterColumnOption? oldNullOption = GetNullColumnOption(oldColumn);
				if (oldNullOption != null)
				{
					statement.AlterTableAlterColumnOption = oldNullOption.Value;
				}
			}
			else
			{
				statement.AlterTableAlterColumnOption = nullOption.Value;
			}

			TrySetSparse(statement, oldColumn);

			return statement;
		}

		/// <summary>
		/// Refuses columns that carry an inline UNIQUE or CHECK or a DEFAULT, and columns listed in
		/// the first foreign key among the given table constraints.
		/// </summary>
		private static bool CanDropColumn(ColumnDefinition column, IList<ConstraintDefinition> tableConstraints)
		{
			if (column.Constraints.Count > 0)
			{
				UniqueConstraintDefinition unique = SelectConstraintType<UniqueConstraintDefinition>(column.Constraints);

				if (unique != null)
				{
					return false;
				}

				CheckConstraintDefinition check = SelectConstraintType<CheckConstraintDefinition>(column.Constraints);
				if (check != null)
				{
					return false;
				}
			}

			if (column.DefaultConstraint != null)
			{
				return false;
			}

			if (tableConstraints.Count > 0)
			{
				ForeignKeyConstraintDefinition foreignKey = SelectConstraintType<ForeignKeyConstraintDefinition>(tableConstraints);

				if (foreignKey != null)
				{
					if (foreignKey.Columns.Where(c => ValuesEqual(c, column.ColumnIdentifier, false)).FirstOrDefault() != null)
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Puts every droppable column into one ALTER TABLE DROP, which is omitted when none
		/// qualify. With debug comments on, the remaining columns are named in a single comment
		/// line. For example, columns A (with a DEFAULT) and B give DROP COLUMN B and a comment
		/// ending in ': A'.
		/// </summary>
		internal static List<TSqlStatement> BuildDropColumnStatements(SchemaObjectName schemaObjectName, IEnumerable<ColumnDefinition> columns, IList<ConstraintDefinition> tableConstraints, BuildOptions options)
		{
			var result = new List<TSqlStatement>();

			var removeStatement = CreateAlterTableDropTableElementStatement(schemaObjectName);
			var notRemovedColumns = new List<string>();

			foreach (var column in columns)
			{
				if (!CanDropColumn(column, tableConstraints))
				{
					notRemovedColumns.Add(column.ColumnIdentifier.Value);
					continue;
				}

				removeStatement.AlterTableDropTableElements.Add(
					new AlterTableDropTableElement
					{
						Name = column.ColumnIdentifier,
						TableElementType = TableElementType.Column
					});
			}

			if (removeStatement.AlterTableDropTableElements.Count > 0)
			{
				result.Add(removeStatement);
			}

			if (notRemovedColumns.Count > 0 && options.GenerateDebugComments)
			{
				result.Add(CreateCommentLineFragment(String.Format("{0} : {1}", Resources.This_columns_cannot_be_dropped, string.Join(", ", notRemovedColumns))));
			}

			return result;
		}

		internal static AlterTableDropTableElementStatement CreateAlterTableDropTableElementStatement(SchemaObjectName schemaObjectName)
		{
			return
				new AlterTableDropTableElementStatement
				{
					SchemaObjectName = schemaObjectName
				};
		}

		/// <summary>
		/// Named constraints go into one ALTER TABLE DROP. Unnamed ones cannot be referenced, so
		/// they are skipped, and at most one comment line reports them.
		/// </summary>
		internal static List<TSqlStatement> BuildDropConstraintStatement(SchemaObjectName schemaObjectName, IList<ConstraintDefinition> constraints, BuildOptions options)
		{
			var dropStatement = new AlterTableDropTableElementStatement
			{
				SchemaObjectName = schemaObjectName
			};

			var constraintsStatements = new List<TSqlStatement>();
			bool anyUnnamedConstraints = false;

			foreach (ConstraintDefinition constraint in constraints)
			{
				if (constraint.ConstraintIdentifier == null)
				{
					anyUnnamedConstraints = true;
				}
				else
				{
					dropStatement.AlterTableDropTableElements.Add(
						new AlterTableDropTableElement
						{
							Name = constraint.ConstraintIdentifier,
							TableElementType = TableElementType.Constraint
						}
					);
				}
			}

			if (dropStatement.AlterTableDropTableElements.Count > 0)
			{
				constraintsStatements.Add(dropStatement);
			}

			if (anyUnnamedConstraints && options.GenerateDebugComments)
			{
				constraintsStatements.Add(CreateCommentLineFragment(Resources.Constraint_s__without_name_s__can_not_be_dropped));
			}

			return constraintsStatements;
		}

		/// <summary>
		/// Builds one ALTER TABLE ADD listing all the given column definitions in their given
		/// order.
		/// </summary>
		internal static AlterTableAddTableElementStatement BuildAddColumnStatement(SchemaObjectName schemaObjectName, IEnumerable<ColumnDefinition> columns)
		{
			var statement = new AlterTableAddTableElementStatement
				{
					SchemaObjectName = schemaObjectName,
					Definition = new TableDefinition()
				};

			foreach (var column in columns)
			{
				statement.Definition.ColumnDefinitions.Add(column);
			}

			return statement;
		}

		/// <summary>
		/// Returns null when the list is empty or nothing passes SelectAlterableConstraints, so
		/// callers add a statement only when it has content.
		/// </summary>
		private static AlterTableAddTableElementStatement BuildAlterConstraintStatement(IList<ConstraintDefinition> constraints, CreateTableStatement statement)
		{
			if (constraints.Count == 0)
			{
				return null;
			}

			IList<ConstraintDefinition> constraintsToAdd = SelectAlterableConstraints(constraints, statement);
			if (constraintsToAdd.Count > 0)
			{
				return BuildAddConstraintStatement(statement.SchemaObjectName, constraintsToAdd);
			}

			return null;
		}

		/// <summary>
		/// Builds one ALTER TABLE ADD holding all the given constraints as table-level constraints.
		/// </summary>
		internal static AlterTableAddTableElementStatement BuildAddConstraintStatement(SchemaObjectName schemaObjectName, IList<ConstraintDefinition> constraints)
		{
			var statement = new AlterTableAddTableElementStatement
			{
				SchemaObjectName = schemaObjectName,
				Definition = new TableDefinition()
			};

			foreach (ConstraintDefinition constraint in constraints)
			{
				statement.Definition.TableConstraints.Add(constraint);
			}

			return statement;
		}

		/// <summary>
		/// Builds ALTER TABLE SET with a FILESTREAM_ON option; a null value is written as a string
		/// literal with the text NULL, which is how a removal is scripted.
		/// </summary>
		private static TSqlStatement BuildFileStreamOnStatement(IdentifierOrValueExpression identifier, CreateTableStatement statement)
		{
			var alterStatement = new AlterTableSetStatement
			{
				SchemaObjectName = statement.SchemaObjectName
			};

			IdentifierOrValueExpression valueExpression = identifier;

			if (identifier == null)
			{
				valueExpression = new IdentifierOrValueExpression()
				{
					ValueExpression = new StringLiteral
					{
						Value = "NULL"
					}
				};
			}

			alterStatement.Options.Add(
				new FileStreamOnTableOption()
				{
					OptionKind = TableOptionKind.FileStreamOn,
					Value = valueExpression
				});

			return alterStatement;
		}

		/// <summary>
		/// Reapplies the option object itself through ALTER TABLE SET.
		/// </summary>
		private static TSqlStatement BuildFileTableDirectoryStatement(FileTableDirectoryTableOption option, CreateTableStatement statement)
		{
			var alterStatement = new AlterTableSetStatement
			{
				SchemaObjectName = statement.SchemaObjectName
			};

			alterStatement.Options.Add(option);

			return alterStatement;
		}

		/// <summary>
		/// Compares only what a single ALTER COLUMN changes here: type, collation and declared
		/// nullability. For example, old int with no NULL clause and new int NOT NULL give null
		/// against NotNull, so they differ and an ALTER COLUMN follows.
		/// </summary>
		private static bool ValuesEqualPartial(ISqlGenerator sqlGenerator, ColumnDefinition column1, ColumnDefinition column2)
		{
			if (!ValuesEqual(sqlGenerator, column1.DataType, column2.DataType))
			{
				return false;
			}

			if (!ValuesEqual(column1.Collation, column2.Collation))
			{
				return false;
			}

			var c1 = GetNullColumnOption(column1);
			var c2 = GetNullColumnOption(column2);
			if (c1 != c2)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Both null counts as equal and exactly one null as different; otherwise the option kind
		/// and the value must match.
		/// </summary>
		private static bool ValuesEqual(ISqlGenerator sqlGenerator, FileTableDirectoryTableOption oldOption, FileTableDirectoryTableOption newOption)
		{
			if (oldOption == null || newOption == null)
			{
				return (oldOption == newOption);
			}

			if (oldOption.OptionKind != newOption.OptionKind)
			{
				return false;
			}

			return ValuesEqual(sqlGenerator, oldOption.Value, newOption.Value);
		}

		#endregion
	}
}
