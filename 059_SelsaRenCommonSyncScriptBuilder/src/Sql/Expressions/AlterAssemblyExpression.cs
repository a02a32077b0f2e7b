/*
 * Computes the ALTER ASSEMBLY statements that turn an older parsed assembly definition into the
 * current one. New or changed options and parameters go into an alter statement. Files are
 * compared through the nested AddFilesHandler that is passed to SelectChanges: files it reports as
 * new become ADD FILE entries, and files it reports as dropped become DROP FILE entries. Explicit
 * DROP FILE clauses from the new definition are merged in without repeating a path that is already
 * dropped. The drop statement comes before the alter statement, and a statement with nothing in it
 * is left out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class AlterAssemblyExpression : BaseAlterExpression
	{
		private readonly AlterAssemblyStatement m_statement;

		public AlterAssemblyExpression(AlterAssemblyStatement statement, ObjectName.DatabaseLevelName name) : 
			base(statement, name, ObjectName.ObjectType.Assembly)
		{
			m_statement = statement;
		}

		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, 
			BaseExpression oldExpression, BuildOptions options)
		{
			AlterAssemblyStatement oldStatement = (AlterAssemblyStatement)oldExpression.OriginalStatement;

			// Two statements share the same assembly name: one collects additions, options and
			// parameters, the other collects removed files, so the drops can be emitted first.
			AlterAssemblyStatement alterStatement = CreateAlterStatement(m_statement.Name);
			AlterAssemblyStatement dropStatement = CreateAlterStatement(m_statement.Name);

			//Options
			AddChangedOrNewToList(oldStatement.Options, m_statement.Options, alterStatement.Options, (i, v) => v.OptionKind, ContainsValue);

			//Parameters
			CreateAssemblyExpression.AddChanges(sqlGenerator, oldStatement.Parameters, m_statement.Parameters, alterStatement.Parameters);

			//Files
			AddFilesHandler addFilesHandler = new AddFilesHandler(sqlGenerator);
			// The handler matches old and new file specs by comparing both File and FileName, then
			// records them in its AddFiles and DropFiles lists.
			SelectChanges(oldStatement.AddFiles, m_statement.AddFiles, addFilesHandler);

			AddToList(alterStatement.AddFiles, addFilesHandler.AddFiles);
			AddToList(dropStatement.DropFiles, addFilesHandler.DropFiles);

			List<Literal> dropFiles = new List<Literal>();

			// Explicit DROP FILE literals are keyed by their generated SQL text when old and new
			// clauses are compared.
			AddChangedOrNewToList(oldStatement.DropFiles, m_statement.DropFiles, dropFiles, (i, v) => BuildSqlFragmentString(sqlGenerator, v), (list, entry) => ContainsValue(sqlGenerator, list, entry));

			//There is no IF EXIST for drop assembly file, so drop only new objects

			List<string> currentDropFiles = dropStatement.DropFiles.Select(d => d.Value).ToList();

			// Paths the handler already dropped are skipped. For example, if 'a.dll' was dropped
			// as an old file and is also named in a DROP FILE clause, it is listed only once.
			IEnumerable<Literal> newDrops = dropFiles.Where(d => !currentDropFiles.Contains(d.Value));

			AddToList(dropStatement.DropFiles, newDrops);
		   
			//Start with drop file statement - that is anyway not going to be executed in separate transaction/batch
			List<TSqlFragment> statements = new List<TSqlFragment>();

			// The drop statement is emitted only when it carries something, so no empty ALTER
			// ASSEMBLY is produced.
			if (dropStatement.IsDropAll || dropStatement.DropFiles.Count > 0 ||
                dropStatement.Options.Count > 0 ||
                dropStatement.Parameters.Count > 0)
				statements.Add(dropStatement);

			//Alter or replace
			if (alterStatement.AddFiles.Count > 0 ||
                alterStatement.Options.Count > 0 ||
                alterStatement.Parameters.Count > 0)
				statements.Add(alterStatement);

			// Returns an empty array, not null, when neither statement has content.
			return statements.ToArray();
		}

		internal static AlterAssemblyStatement CreateAlterStatement(Identifier name)
		{
			AlterAssemblyStatement alterStatement = new AlterAssemblyStatement();
			alterStatement.Name = name;
			return alterStatement;
		}

		/// <summary>
		/// An option with the same kind but a different value returns false, so it is treated as
		/// changed and re-emitted.
		/// </summary>
		private static bool ContainsValue(IList<ValueEntry<AssemblyOption>> list, ValueEntry<AssemblyOption> searchedValue)
		{
			ValueEntry<AssemblyOption> option = list.Where(v => v.Entry.OptionKind == searchedValue.Entry.OptionKind).FirstOrDefault();

			if (option == null)
				return false;

			return CreateAssemblyExpression.ValuesEqual(option.Entry, searchedValue.Entry);
		}

		/// <summary>
		/// Two null specs are equal and a single null is not; otherwise both the file expression
		/// and the file name must match.
		/// </summary>
		private static bool ValuesEqual(ISqlGenerator sqlGenerator, AddFileSpec value1, AddFileSpec value2)
		{
			if ((value1 == null) || (value2 == null))
				return (value1 == value2);

			if (!ValuesEqual(sqlGenerator, value1.File, value2.File))
				return false;

			return ValuesEqual(sqlGenerator, value1.FileName, value2.FileName);
		}

		private static bool ContainsValue(ISqlGenerator sqlGenerator, IList<ValueEntry<Literal>> list, ValueEntry<Literal> searchedValue)
		{
			return list.Any(f => ValuesEqual(sqlGenerator, f.Entry, searchedValue.Entry));
		}

		/// <summary>
		/// Collects the file additions and drops that SelectChanges reports while comparing the
		/// AddFiles lists of the two statements.
		/// </summary>
		private class AddFilesHandler : IValuesHandler<string, AddFileSpec>
		{
			/// <summary>
			/// Paths already placed in DropFiles, so several old specs with the same path yield a
			/// single DROP FILE.
			/// </summary>
			private readonly HashSet<string> m_dropped = new HashSet<string>();
			private ISqlGenerator m_sqlGenerator;

			public List<AddFileSpec> AddFiles { get; private set; }
			public IList<Literal> DropFiles { get; private set; }

			public AddFilesHandler(ISqlGenerator sqlGenerator)
			{
				AddFiles = new List<AddFileSpec>();
				DropFiles = new List<Literal>();

				m_sqlGenerator = sqlGenerator;
			}

			/// <summary>
			/// The key is the generated SQL text of the spec's FileName.
			/// </summary>
			public string GetKey(ValueEntry<AddFileSpec> value)
			{
				return BuildSqlFragmentString(m_sqlGenerator, value.Entry.FileName);
			}
		   
			public AddFileSpec GetMatchingValue(IList<ValueEntry<AddFileSpec>> values, ValueEntry<AddFileSpec> searchedValue)
			{
				return values.Where(v => ValuesEqual(m_sqlGenerator, v.Entry, searchedValue.Entry)).Select(v => v.Entry).FirstOrDefault();
			}

			/// <summary>
			/// A spec found by GetMatchingValue already has equal File and FileName, so nothing is
			/// left to differ.
			/// </summary>
			public bool IsValueChanged(AddFileSpec oldValue, AddFileSpec newValue)
			{
				return false;
			}

			public void AddNewValue(AddFileSpec newValue)
			{
				AddFiles.Add(newValue);
			}

			public void AddValueChange(AddFileSpec oldValue, AddFileSpec newValue)
			{
				//AddValues wont call this
				throw new NotSupportedException();
			}

			public void AddDropValues(AddFileSpec oldValue)
			{
				// Drops are made by file path, not by the FileName alias.
				string filePath = GetFilePath(m_sqlGenerator, oldValue.File);
				if (m_dropped.Contains(filePath))
					return;

				Literal drop = new StringLiteral{ Value = filePath };
				DropFiles.Add(drop);
				m_dropped.Add(filePath);
			   
			}

			/// <summary>
			/// A StringLiteral yields its raw value without quotes, and any other expression is
			/// rendered as SQL text.
			/// </summary>
			private static string GetFilePath(ISqlGenerator sqlGenerator, ScalarExpression file)
			{
				if (file is StringLiteral)
					return ((StringLiteral)file).Value;

				return BuildSqlFragmentString(sqlGenerator, file);
			}
		}
	}
}
