/*
 * Collects the columns that a trigger body reads from its inserted or deleted pseudo-tables. It
 * runs only when the global context is a DmlTriggerColumnDependenciesContext. For each qualifying
 * token, a ColumnParser resolves column references against metadata and any additional data
 * sources, and reports each one to ProcessColumn, which appends matches to the context's list.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Refactors;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
	using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

	internal class SelectStatementDependenciesRefactor : Refactor
	{
		DmlTriggerColumnDependenciesContext m_context;

		public SelectStatementDependenciesRefactor(FormattingLogger logger) : base(logger)
		{
		}

		protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
		{
			// Stored in a field because the ProcessColumn event handler needs the context and has
			// no parameter for it.
			m_context = globalRefactorContext as DmlTriggerColumnDependenciesContext;

			if (m_context == null)
			{
				return; 
			}

			// Tokens whose parent is an expression or operator expression are skipped and not
			// parsed on their own.
			if (token.Parent.Symbol.Index == (int)TSqlGrammarDefinitionEnum.NExpression ||
				token.Parent.Symbol.Index == (int)TSqlGrammarDefinitionEnum.NOpExpression)
			{
				return;
			}

			// Null schema when the processed object has no name, so the parser works without a
			// default schema.
			string schemaName = m_context.ProcessedObjectName != null ? m_context.ProcessedObjectName.SchemaName : null;

			List<DataSource> metadataDataSources = RefactorHelper.GetAdditionalDataSources(globalRefactorContext, refactorContextSettings);

			ColumnParser parser = new ColumnParser(refactorContextSettings.MetadataHelper, metadataDataSources, schemaName)
			                      {
									  RenameProcessing = true
			                      };
			// A new parser is created on each call, so the handler is attached once per parser and
			// does not pile up.
			parser.ProcessColumnEvent += ProcessColumn;
			parser.ProcessColumns(token.AsNonterminal);
		}

		private void ProcessColumn(NonterminalToken statementToken, Token columnToken, string columnName, ObjectName parentName, DataSource ds)
		{
			if(ds != null)
			{
				// Only columns whose data source carries the inserted or deleted alias are
				// recorded; columns without a resolved data source are ignored.
				if (ds.HasAlias("inserted") || ds.HasAlias("deleted"))
				{
					m_context.ColumnsDependencies.Add(columnName);
				}
			}			
		}
	}
}
