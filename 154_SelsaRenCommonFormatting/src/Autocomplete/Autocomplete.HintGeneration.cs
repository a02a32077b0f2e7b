/*
 * These methods fill a HintCollection for narrow completion modes. Each one looks up the tab by
 * key and resets the current database name to empty. It then attaches data sources, registers
 * sub-hint types and adds filter conditions. The keyword and string-name paths first parse the
 * current GO block's terminals. The snippet and string-name paths take the connection string from
 * the tab, and the string-name path may replace it with a linked-server connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Autocomplete.ContextParsers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Filter;
using SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor;
using SelsaRen.Common.Formatting.Autocomplete.Schema;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Shared;
using Location = SelsaRen.Common.Formatting.SyntaxHighlighting.Location;

namespace SelsaRen.Common.Formatting.Autocomplete
{
	/// <summary>
	/// Autocomplete is class that holds all generation logic for creating HintCollection entities that will be used for AutoCompletion functionality
	/// </summary>
	public sealed partial class Autocomplete : IDisposable
	{
		#region Autocomplete

		/// <summary>
		/// Offers only metadata objects for snippet insertion. It returns with the collection
		/// unchanged when the tab is unknown or no ProcessSnippetObject callback is set.
		/// </summary>
		private void GenerateOnlyObjectsForSnippets(HintCollection result, object tabKey)
		{
			BaseAutoCompleteTab baseAutoCompleteTab = GetTab(tabKey);
			if (baseAutoCompleteTab == null) return;
			if (ProcessSnippetObject == null) return;

			//for snippet in all databases at same time
			result.TryChangeCurrentDatabaseName(string.Empty);
			IMetadataHintDataSource metadataHintDataSource = baseAutoCompleteTab.GetScriptObjectHintDataSource(result.HintLocation);

			result.AddDataSource(metadataHintDataSource);
			// Registers eleven hint types, Database through Synonym, as loaded sub-hint types for
			// the metadata source added above.
			result.AddLoadedSubHintType(HintType.Database);
			result.AddLoadedSubHintType(HintType.Schema);
			result.AddLoadedSubHintType(HintType.Table);
			result.AddLoadedSubHintType(HintType.View);
			result.AddLoadedSubHintType(HintType.ScalarFunction);
			result.AddLoadedSubHintType(HintType.TableValuedFunction);
			result.AddLoadedSubHintType(HintType.PartitionFunction);
			result.AddLoadedSubHintType(HintType.Aggregate);
			result.AddLoadedSubHintType(HintType.SystemAggregate);
			result.AddLoadedSubHintType(HintType.Procedure);
			result.AddLoadedSubHintType(HintType.Synonym);

			// These three bit sets form the object-type selection for the filter below. The first
			// two hold one value each and the third holds nine.
			List<BitSet> objectsTypes = new List<BitSet>
			{
				new BitSet(new[] { 9 }),
				new BitSet(new[] { 1 }),
				new BitSet(new[]
				{
					2, 3,
					6, 7,
					31, 12,
					11, 8, 5
				})
			};

			// The condition has a null object name and empty database, schema and name strings, so
			// it narrows only by object type.
			result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForObject(null, objectsTypes, string.Empty, string.Empty, string.Empty));

			// The processor is given both the callback and this same collection.
			result.AddHintProcessor(new SnippetObjectsHintProcessor(ProcessSnippetObject, result));
			result.SetCurrentConnectionString(baseAutoCompleteTab.CurrentConnection);
		}


		/// <summary>
		/// Lists system procedures across databases. Unlike the snippet path, it still adds its
		/// filter when the tab is unknown and only skips setting the connection. It adds no data
		/// source itself.
		/// </summary>
		private void GenerateAllSystemProceduresHints(HintCollection result, object tabKey)
		{
			AutoCompleteHelper.InitializeDefaultSubHintTypes(result);

			BaseAutoCompleteTab baseAutoCompleteTab = GetTab(tabKey);

			if (baseAutoCompleteTab != null)
				result.SetCurrentConnectionString(baseAutoCompleteTab.CurrentConnection);
			result.TryChangeCurrentDatabaseName(string.Empty);

			result.Filter.Add(new FilterConditionSystemProcedures());
		}

		/// <summary>
		/// Offers keywords only. It locates the current and previous statements around baseLocation
		/// and collects their text into statements. It then derives the parser context from that
		/// text, which picks the keywords the data source supplies.
		/// </summary>
		private void GenerateOnlyKeywords(HintCollection result, string text, Location baseLocation, Helpers.SplitByStatement.SplitByGoResult splitByGoResult, object tabKey)
		{
			ParseTerminals(splitByGoResult.CurrentGoBlockAllTerminals, splitByGoResult);

			Helpers.SplitByStatement.Statement statement = null;
			Helpers.SplitByStatement.Statement previousStatement = null;
			Helpers.SplitByStatement.SplitByStatementResult previousSplitByStatementResult = new Helpers.SplitByStatement.SplitByStatementResult();
			Helpers.SplitByStatement.SplitByStatementResult statementSplitByStatementResult = new Helpers.SplitByStatement.SplitByStatementResult();
			GetPreviousAndCurrentStatement(baseLocation, splitByGoResult, ref statement, ref previousStatement, previousSplitByStatementResult, statementSplitByStatementResult);

			List<string> statements = new List<string>();
			List<Helpers.SplitByStatement.Statement> selectStatements = new List<Helpers.SplitByStatement.Statement>();
			List<Helpers.SplitByStatement.Statement> declareStatements = new List<Helpers.SplitByStatement.Statement>();
            
			AnalyzeStatements(new AnalyzeStatementsParameters(splitByGoResult, statementSplitByStatementResult, 
			                                                  statements, selectStatements, declareStatements));			

			// The current statement's text goes in first and the previous statement's text is
			// appended after it, only when one was found.
			AddStatementsText(text, baseLocation, statementSplitByStatementResult, statements);

			if (previousStatement != null)
				AddStatementsText(text, baseLocation, previousSplitByStatementResult, statements);

			Helpers.ParserContextAnalyzer.ParserStack parserContextStack;
			Helpers.ParserContextAnalyzer.ParserContextDefinition parserContextDefinition;
			IList<TerminalToken> onlyContextTerminals;
			GetParserContextDefinition(statements,
			                           out parserContextStack, out parserContextDefinition, out onlyContextTerminals);

			var count = parserContextDefinition.ContextDefinitions.Count;
			
			// The tab is looked up after parsing. From its data source only the server version is
			// read, for the keyword source.
			BaseAutoCompleteTab currentTab = GetTab(tabKey);

			IMetadataHintDataSource hintDataSource = null;
			if (currentTab != null)
			{
				result.TryChangeCurrentDatabaseName(string.Empty);
				hintDataSource = currentTab.GetScriptObjectHintDataSource(result.HintLocation);
			}

			// hintDataSource stays null when the tab is unknown, so the server version is then
			// unknown.
			result.AddDataSource(GetKeywordsDataSource(parserContextStack, parserContextDefinition, true, null, hintDataSource?.Metadata.ServerVersion ?? Refactoring.Enums.ServerVersion.Unknown));

			AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
			// Restricts the collection to Keyword hints with no object name.
			result.Filter.Add(new FilterCondition(null, new[] { HintType.Keyword }));
		}


		/// <summary>
		/// Builds hints for an object name taken from a string. When the tab is known, it adds the
		/// metadata source and connection. It then runs the column picker, whose result is used
		/// only for AliasHints.
		/// </summary>
		private void GenerateAutoHintsForStringName(HintCollection result, object tabKey, Helpers.SplitByStatement.SplitByGoResult splitByGoResult,
		                                            ObjectName objectNameFromString, ObjectName linkedServerName = null)
		{
			ParseTerminals(splitByGoResult.CurrentGoBlockAllTerminals, splitByGoResult);

			BaseAutoCompleteTab tab = GetTab(tabKey);

			if (tab != null)
			{
				result.TryChangeCurrentDatabaseName(string.Empty);
				IMetadataHintDataSource hintDataSource = tab.GetScriptObjectHintDataSource(result.HintLocation);
				
				result.AddDataSource(hintDataSource);

				result.SetCurrentConnectionString(tab.CurrentConnection);

				if (Options.ShowLinkedServersHints && linkedServerName != null)
				{
					// The tab's connection is replaced only when this call returns a non-null
					// string. Otherwise the tab's own connection stays in place.
					string linkedServerConnectionString = ProcessLinkedServerConnection(tab.CurrentConnection, linkedServerName);

					if (linkedServerConnectionString != null)
						result.SetCurrentConnectionString(linkedServerConnectionString);
				}

				var columnPickerHelperData = new Helpers.Columns.ColumnPickerHelperData(hintDataSource, Helpers.ParserContextAnalyzer.ParserContext.None,
				                                                                              new Location(result.HintLocation), tabKey);
				var columnPicker = new Helpers.Columns.ColumnPickerHelper(this, columnPickerHelperData,true);
				// The statement list passed in is empty, so the picker works only from
				// objectNameFromString.
				columnPicker.GenerateColumnPickerHints(new List<Helpers.Columns.DataSourceProcessingStatement>(), objectNameFromString, null);

				result.AliasHints = columnPicker.AliasHints;
			}

			// Global variables, snippets and the three system type sources are added whether or
			// not the tab was found.
			result.AddDataSource(GlobalVariables);

			// System functions need both options enabled.
			if (Options.ShowProcedureAndFunctionsMemberLists && Options.ShowSystemFunctions)
			{
				result.AddDataSource(SystemFunctions);
			}

			result.AddDataSource(Snippets);

			result.AddDataSource(new SystemTypeHintDataSource(80, SysTypes2000));
			result.AddDataSource(new SystemTypeHintDataSource(90, SysTypes2005));
			result.AddDataSource(new SystemTypeHintDataSource(100, SysTypes2008));

			// These stay empty, so InitializeDefaultFilter gets no database, schema or object name
			// beyond objectToHint.
			var databaseName = string.Empty;
			var schemaName = string.Empty;
			var objectName = string.Empty;

			// ObjectName is a reference type, so objectToHint is the caller's instance. Setting
			// IsLinkedServer below changes that object too.
			var objectToHint = objectNameFromString;

			if (Options.ShowLinkedServersHints && linkedServerName != null)
            {
                // The flag is only ever set to true here, never cleared, and only when the
                // linked-server option is on.
                if (linkedServerName.IsLinkedServer)
                    objectToHint.IsLinkedServer = true;
            }

            //hint for objects
            result.Filter.Add(new FilterCondition(objectToHint, new[] { HintType.Keyword }));

            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
			InitializeDefaultFilter(result, objectToHint, databaseName, schemaName, objectName);

			// Stores the same object that the filters above were built from.
			result.CurrentObjectName = objectToHint;
		}

		#endregion
	}
}
