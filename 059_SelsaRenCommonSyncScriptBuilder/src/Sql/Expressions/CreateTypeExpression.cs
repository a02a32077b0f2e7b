/*
 * Wraps a parsed CREATE TYPE statement and compares an old and a new user-defined type to decide
 * whether it must be rebuilt. When the definitions differ, the change is expressed as DROP TYPE
 * followed by the original CREATE, never as an ALTER; when they are equal, null is returned.
 * Equality is decided per type kind: table types through their columns, constraints, indexes and
 * options, alias types through data type and nullability, and CLR types through assembly and class
 * name. Column comparison runs through a nested handler that only counts reported changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using SelsaRen.Common.SyncScriptBuilder.Sql.Expressions.ValuesHandlers;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class CreateTypeExpression : BaseExpression
	{
		readonly CreateTypeStatement m_statement;

		public CreateTypeExpression(CreateTypeStatement statement, IObjectName qualifiedName) : base(statement, qualifiedName, ObjectType.Type)
		{
			m_statement = statement;
		}

		/// <summary>
		/// The drop comes first so the name is free when the unchanged CREATE statement runs again.
		/// </summary>
		protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
		{
			var dropStatement = CreateDropStatement();
			return new TSqlFragment[] {dropStatement, m_statement};
		}

		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
		{
			var oldStatement = (CreateTypeStatement)oldExpression.OriginalStatement;

			// Null means the stored type already matches and nothing is emitted.
			if (ValuesEqual(sqlGenerator, oldStatement, m_statement))
				return null;

			return CreateAlterStatements(options);
		}

		protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
		{
			var dropStatement = CreateDropStatement();
			return new[] { dropStatement };
		}

		private DropTypeStatement CreateDropStatement()
		{
			var dropStatement = new DropTypeStatement {Name = m_statement.Name};
			return dropStatement;
		}


		private bool ValuesEqual(ISqlGenerator sqlGenerator, CreateTypeStatement statement1, CreateTypeStatement statement2)
		{
			// A different statement subtype, e.g. an alias type replaced by a table type, is never
			// equal.
			if (statement1.GetType() != statement2.GetType())
				return false;

			if (statement1 is CreateTypeTableStatement)
			{
				CreateTypeTableStatement createTypeTableStatement1 = (CreateTypeTableStatement)statement1;
				CreateTypeTableStatement createTypeTableStatement2 = (CreateTypeTableStatement)statement2;

				if (!ValuesEqual(sqlGenerator, createTypeTableStatement1.Definition, createTypeTableStatement2.Definition))
					return false;

				if (!ValuesEqual(sqlGenerator, createTypeTableStatement1.Options, createTypeTableStatement2.Options))
					return false;
			}
			else if (statement1 is CreateTypeUddtStatement)
			{
				CreateTypeUddtStatement createTypeUddtStatement1 = (CreateTypeUddtStatement)statement1;
				CreateTypeUddtStatement createTypeUddtStatement2 = (CreateTypeUddtStatement)statement2;

				if (!ValuesEqual(sqlGenerator, createTypeUddtStatement1.DataType, createTypeUddtStatement2.DataType))
					return false;

				if (!ValuesEqual(createTypeUddtStatement1.NullableConstraint, createTypeUddtStatement2.NullableConstraint))
					return false;
			}
			else if (statement1 is CreateTypeUdtStatement)
			{
				CreateTypeUdtStatement createTypeUdtStatement1 = (CreateTypeUdtStatement)statement1;
				CreateTypeUdtStatement createTypeUdtStatement2 = (CreateTypeUdtStatement)statement2;

				if (!ValuesEqual(createTypeUdtStatement1.AssemblyName, createTypeUdtStatement2.AssemblyName))
					return false;
			}

			return true;
		}

		private bool ValuesEqual(ISqlGenerator sqlGenerator, TableDefinition definition1, TableDefinition definition2)
		{
			// Short-circuits, so constraints and indexes are only compared when the column lists
			// match.
			bool valuesAreEqual = ValuesEqual	(sqlGenerator, definition1.ColumnDefinitions, definition2.ColumnDefinitions) &&
				ValuesEqual(sqlGenerator, definition1.TableConstraints, definition2.TableConstraints) &&
				ValuesEqual(sqlGenerator, definition1.Indexes, definition2.Indexes);

			return valuesAreEqual;
		}

		private bool ValuesEqual(ISqlGenerator sqlGenerator, IList<ColumnDefinition> columns1, IList<ColumnDefinition> columns2)
		{
			if (columns1 == null || columns2 == null)
				return columns1 == columns2;

			if (columns1.Count != columns2.Count)
				return false;

			//! column types and constraint are important
			//! ColumnDefinition include Name, DataType, StorageOptions, IsSparse, IsPersisted, IsNullable, DefaultConstraint, IdentityOptions, Collation and IsHidden
			ColumnsHandler columnsHandler = new ColumnsHandler(sqlGenerator);
			// Any addition, change or drop reported to the handler during SelectChanges raises its
			// counter, so equality means none was reported.
			SelectChanges(columns1, columns2, columnsHandler);

			return !columnsHandler.HasChanges;
		}

		private bool ValuesEqual(ISqlGenerator sqlGenerator, IList<ConstraintDefinition> constraints1, IList<ConstraintDefinition> constraints2)
		{
			if (constraints1 == null || constraints2 == null)
				return constraints1 == constraints2;

			if (constraints1.Count != constraints2.Count)
				return false;

			List<ConstraintDefinition> constrAdd = new List<ConstraintDefinition>();
			List<ConstraintDefinition> constrDrop = new List<ConstraintDefinition>();
			// Reuses the table constraint diff, passing null for its second argument; the lists
			// are equal only when it yields nothing to add and nothing to drop.
			CreateTableExpression.AppendConstraintsChanges(sqlGenerator, null, constraints1, constraints2, constrDrop, constrAdd);

			return constrAdd.Count == 0 && constrDrop.Count == 0;
		}

		private bool ValuesEqual(ISqlGenerator sqlGenerator, IList<IndexDefinition> indexes1, IList<IndexDefinition> indexes2)
		{
			if (indexes1 == null || indexes2 == null)
				return indexes1 == indexes2;

			if (indexes1.Count != indexes2.Count)
				return false;

			List<IndexDefinition> indexesToAdd = new List<IndexDefinition>();
			// Indexes are keyed by name, and an index counts as matched when any index in the
			// other list compares equal using the same ISqlGenerator.
			AddChangedOrNewToList(indexes1, indexes2, indexesToAdd, (ind, v) => v.Name.Value, (vals, v) => vals.Where(val => ValuesEqual(sqlGenerator, val.Entry, v.Entry)).FirstOrDefault() != null);

			return indexesToAdd.Count == 0;
		}

		private bool ValuesEqual(ISqlGenerator sqlGenerator, IList<TableOption> options1, IList<TableOption> options2)
		{
			if (options1.Count != options2.Count)
				return false;

			List<TableOption> optionsToAdd = new List<TableOption>();
			// Options are keyed by OptionKind and matched through the table-level option
			// comparison in AlterTableExpression.
			AddChangedOrNewToList(options1, options2, optionsToAdd, (ind, v) => v.OptionKind, (vals, v) => vals.Where(val => AlterTableExpression.ValuesEqual(sqlGenerator, val.Entry, v.Entry)).FirstOrDefault() != null);

			return optionsToAdd.Count == 0;
		}

		protected static bool ValuesEqual(NullableConstraintDefinition value1, NullableConstraintDefinition value2)
		{
			// Two missing nullability clauses are equal and one missing is not; otherwise, e.g.,
			// NULL versus NOT NULL compares Nullable true against false and returns false.
			if (value1 == null || value2 == null)
				return value1 == value2;

			return value1.Nullable == value2.Nullable;
		}

		private bool ValuesEqual(AssemblyName assembly1, AssemblyName assembly2)
		{
			// Both the assembly name and the class name must match through the base ValuesEqual,
			// with false as its third argument.
			return ValuesEqual(assembly1.Name, assembly2.Name, false) &&
				   ValuesEqual(assembly1.ClassName, assembly2.ClassName, false);
		}

		#region Values handler classes

		class ColumnsHandler : BaseColumnsHandler
		{
			/// <summary>
			/// Number of additions, changes and drops reported so far; HasChanges is true once it
			/// is above zero.
			/// </summary>
			int m_changed;

			public bool HasChanges
			{
				get { return m_changed > 0; }
			}
			public override bool CompareNotAlterableProperties
			{
				get { return true; }
			}

			public override void AddNewValue(ColumnDefinition newValue)
			{
				m_changed++;
			}
			public override void AddValueChange(ColumnDefinition oldValue, ColumnDefinition newValue)
			{
				m_changed++;
			}
			public override void AddDropValues(ColumnDefinition oldValue)
			{
				m_changed++;
			}

			public ColumnsHandler(ISqlGenerator sqlGenerator) : base(sqlGenerator)
			{
			}
		}
		#endregion

	}
}
