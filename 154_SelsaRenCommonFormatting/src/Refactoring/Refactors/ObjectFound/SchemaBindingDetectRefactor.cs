/*
 * Detects SCHEMABINDING on CREATE FUNCTION and CREATE VIEW and records the processed object
 * against its name in the order helper. InternalFormat reads the WITH option node for the
 * statement kind. The Process methods set IsSchemaBinding on the shared context when they find
 * opt_schema_bind. Afterwards the parent link is added when the flag is set and a processed object
 * exists.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound
{
	internal class SchemaBindingDetectRefactor : AbstractObjectFound
	{
	
		public SchemaBindingDetectRefactor(Formatting.FormattingLogger logger)
			: base(logger) { }

		protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
		{
			// Only these two statement kinds are inspected; others go straight to the final check.
			switch (token.Symbol.Index)
			{
				case SQLSymbols.create_function:
					{
						NonterminalToken withOption = token.AsNonterminal.FindTokenNonRecursive(SQLSymbols.with_opt_function_def) as NonterminalToken;
						if (withOption != null)
						{
							ProcessFunctionWithOption(withOption);
						}
						break;
					}
				case SQLSymbols.create_view:
					{
						NonterminalToken withOption = token.AsNonterminal.FindTokenNonRecursive(SQLSymbols.with_opt_view_def) as NonterminalToken;
						if (withOption != null)
						{
							ProcessViewWithOption(withOption);
						}
						break;
					}
			}

			// This check runs for every statement and reads the shared flag, which this call may
			// not have set.
			if (CurrentContext.IsSchemaBinding && CurrentContext.ProcessedObject != null)
			{
				CurrentContext.Helper.OrderHelper.AddParent(CurrentContext.ProcessedObjectName, CurrentContext.ProcessedObject);
			}
		}

		private void ProcessFunctionWithOption(NonterminalToken withOption)
		{
			// For functions, a single SCHEMABINDING option appears directly as a terminal.
			Token schemaBindingToken = withOption.FindTokenNonRecursive(SQLSymbols.opt_schema_bind) as TerminalToken;
			if (schemaBindingToken != null)
			{
				CurrentContext.IsSchemaBinding = true;
			}
			else
			{
				// With several function options, they sit in an option list that must be searched.
				NonterminalToken optionList = withOption.FindTokenNonRecursive(SQLSymbols.opt_create_function_def) as NonterminalToken;
				if (optionList != null)
				{
					ProcessOptionList(optionList);
				}
			}
		}

		/// <summary>
		/// Views have only the list form, so the list is searched directly.
		/// </summary>
		private void ProcessViewWithOption(NonterminalToken withOption)
		{
			NonterminalToken optionList = withOption.FindTokenNonRecursive(SQLSymbols.create_view_opt_list) as NonterminalToken;
			if (optionList != null)
			{
				ProcessOptionList(optionList);
			}
		}

		private void ProcessOptionList(NonterminalToken optionList)
		{
			// Searching through the three list symbols finds SCHEMABINDING at any position in a
			// nested option list.
			if (optionList.FindToken(new[] { SQLSymbols.opt_schema_bind }, new[] { SQLSymbols.create_view_opt_list, SQLSymbols.opt_create_function_def, SQLSymbols.create_function_opt_list }, null) as TerminalToken != null)
			{
				CurrentContext.IsSchemaBinding = true;
			}
		}
	}
}
