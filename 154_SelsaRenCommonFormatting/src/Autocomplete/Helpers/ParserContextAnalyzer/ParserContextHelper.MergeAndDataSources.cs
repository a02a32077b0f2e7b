/*
 * Builds SQL autocomplete templates. Each AddTemplate call registers a statement prefix with an
 * extender and a stack analyzer. The prefix stops just before the next expected token. The
 * extender chooses which kinds of suggestions apply, and the analyzer yields a ParserContext. One
 * method covers MERGE statements and the other covers data-source lists: table hints,
 * PIVOT/UNPIVOT, cross joins and APPLY, typed joins, and ON conditions. Both methods loop over
 * caller-supplied leading prefixes and emit the same set of templates after each one, using shared
 * helpers for output clauses, compound names and table hints.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Extenders;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers;
using SelsaRen.Common.Formatting.Autocomplete.Providers;
using System;
using System.Collections.Generic;
using static System.FormattableString;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer
{
	public static partial class ParserContextHelper
	{
		/// <summary>
		/// For each leading prefix, registers MERGE prefixes for five positions: the target, the
		/// USING source, the ON condition, the TOP expression, and the target after TOP. It then
		/// adds output-clause templates.
		/// </summary>
		private static void GenerateMergeStatementContexts(IEnumerable<string> strings)
		{
			foreach (string ctx in strings)
			{
				AddTemplate(Invariant($"{ctx} {"MERGE "}"), new ObjectNameContextExtender(KeywordsType.Template), new SimpleStackAnalyzer(ParserContext.MergeTargetObject));
				AddTemplate(Invariant($"{ctx} {"MERGE t USING "}"), new ObjectNameContextExtender(KeywordsType.Template), new SimpleStackAnalyzer(ParserContext.MergeTableSource));
				// The search-condition extender wraps the object-name extender, so both condition
				// and object-name suggestions are in effect at this position.
				AddTemplate(Invariant($@"{ctx} {"MERGE a USING a ON "}"), new AllSearchConditionContextExtender(new ObjectNameContextExtender(KeywordsType.Template)), new SimpleStackAnalyzer(ParserContext.MergeSearchCondition));
				AddTemplate(Invariant($@"{ctx} {"MERGE TOP ("}"), new ObjectNameContextExtender(KeywordsType.Template), new SimpleStackAnalyzer(ParserContext.MergeTopExpression));
				// No extender is passed here. Once TOP (1) is closed, the target object is
				// expected again, which gives the same context as a bare MERGE.
				AddTemplate(Invariant($"{ctx} {"MERGE TOP (1) "}"), null, new SimpleStackAnalyzer(ParserContext.MergeTargetObject));
				// The prefix ends after a full WHEN MATCHED THEN DELETE clause, so the
				// output-clause templates start at the point where an OUTPUT clause may follow.
				GenerateOutputClause($"{ctx} {"MERGE a USING a ON a = a WHEN MATCHED THEN DELETE "}");
			}
		}

		/// <summary>
		/// fromDataSource is the context the two plain data-source templates report through
		/// DataSourcesStackAnalyzer. Joins and conditions use fixed contexts instead.
		/// </summary>
		private static void GenerateDataSourceList(IEnumerable<string> strings, ParserContext fromDataSource)
		{
			foreach (string ctx in strings)
			{
				// The same prefix is registered twice with different extenders. One covers
				// expressions and object names, and the other covers rowset functions.
				AddTemplate(ctx, new AllExpressionContextExtender(new ObjectNameContextExtender(KeywordsType.Template)), new DataSourcesStackAnalyzer(fromDataSource));
				AddTemplate(ctx, new RowsetFunctionsContextExtender(), new DataSourcesStackAnalyzer(fromDataSource));
				// Covers names of up to four parts after the prefix; such positions yield only
				// keyword suggestions.
				AddTemplatesForCompoundObjectName(ctx, "a", namePartCount: 4, null, new SimpleStackAnalyzer(ParserContext.OnlyKeywords));
				GenerateTableHintsTemplates(ctx);
				// UNPIVOT column positions are covered right after the opening parenthesis of the
				// IN list and after each comma.
				AddTemplate(Invariant($@"{ctx} t UNPIVOT (a for b IN ("), new ObjectNameContextExtender(KeywordsType.Template), new SimpleStackAnalyzer(ParserContext.UnPivotColumn));
				AddTemplate(Invariant($@"{ctx} t UNPIVOT (a for b IN (a,"), new ObjectNameContextExtender(KeywordsType.Template), new SimpleStackAnalyzer(ParserContext.UnPivotColumn));
				// QualifiedFunctionContextExtender applies here because an aggregate call comes
				// first inside PIVOT.
				AddTemplate(Invariant($@"{ctx} t PIVOT ("), new QualifiedFunctionContextExtender(), new SimpleStackAnalyzer(ParserContext.PivotFunction));
				AddTemplate(Invariant($@"{ctx} t PIVOT (MAX(a) FOR "), new ObjectNameContextExtender(KeywordsType.Template), new SimpleStackAnalyzer(ParserContext.PivotColumn));
				string[] crossJoinTypes = new string[3]
				{
					"CROSS JOIN",
					"CROSS APPLY",
					"OUTER APPLY"
				};
				foreach (string joinType in crossJoinTypes)
				{
					// crossJoin is true only for the source that directly follows CROSS JOIN or
					// APPLY. Every typed join below passes false.
					AddTemplate(Invariant($"{ctx} a {joinType} "), new AllExpressionContextExtender(new ObjectNameContextExtender(KeywordsType.Template)), new JoinDataSourceStackAnalyzer(ParserContext.JoinDataSource, crossJoin: true));
					AddTemplate(Invariant($"{ctx} a {joinType} "), new RowsetFunctionsContextExtender(), new JoinDataSourceStackAnalyzer(ParserContext.JoinDataSource, crossJoin: true));
					// 8 prefixes times 5 join keywords gives 40 combinations. Each has three
					// templates, so every cross join type adds 120, or 360 for all three.
					string[] prefixes = new string[8]
					{
						string.Empty,
						"INNER",
						"LEFT",
						"RIGHT",
						"FULL",
						"LEFT OUTER",
						"RIGHT OUTER",
						"FULL OUTER"
					};
					foreach (string joinKeyword in prefixes)
					{
						string[] keywords = new string[5]
						{
							"JOIN",
							"LOOP JOIN",
							"HASH JOIN",
							"MERGE JOIN",
							"REMOTE JOIN"
						};
						foreach (string keyword in keywords)
						{
							// For example, with ctx "SELECT * FROM", joinType "CROSS APPLY" and
							// the empty prefix, this gives "SELECT * FROM a CROSS APPLY b  JOIN ",
							// which has a double space.
							AddTemplate(Invariant($"{ctx} a {joinType} b {joinKeyword} {keyword} "), new AllExpressionContextExtender(new ObjectNameContextExtender(KeywordsType.Template)), new JoinDataSourceStackAnalyzer(ParserContext.JoinDataSource, crossJoin: false));
							AddTemplate(Invariant($"{ctx} a {joinType} b {joinKeyword} {keyword} "), new RowsetFunctionsContextExtender(), new JoinDataSourceStackAnalyzer(ParserContext.JoinDataSource, crossJoin: false));
							// A trailing "c." puts the position right after a qualifier, where the
							// next name part is expected.
							AddTemplate(Invariant($"{ctx} a {joinType} b {joinKeyword} {keyword} c."), new AllExpressionContextExtender(new ObjectNameContextExtender(KeywordsType.Template)), new JoinDataSourceStackAnalyzer(ParserContext.JoinDataSource, crossJoin: false));
						}
					}
					// Table hints are generated once per cross join type, for the source that
					// follows it.
					GenerateTableHintsTemplates(Invariant($"{ctx} a {joinType} "));
				}
				// Registers the same 40 join combinations again, this time directly after the
				// first source, without a preceding cross join.
				string[] joinPrefixes = new string[8]
				{
					string.Empty,
					"INNER",
					"LEFT",
					"RIGHT",
					"FULL",
					"LEFT OUTER",
					"RIGHT OUTER",
					"FULL OUTER"
				};
				foreach (string joinKeyword2 in joinPrefixes)
				{
					string[] joinKeywords = new string[5]
					{
						"JOIN",
						"LOOP JOIN",
						"HASH JOIN",
						"MERGE JOIN",
						"REMOTE JOIN"
					};
					foreach (string keyword2 in joinKeywords)
					{
						AddTemplate(Invariant($@"{ctx} a {joinKeyword2} {keyword2} "), new AllExpressionContextExtender(new ObjectNameContextExtender(KeywordsType.Template)), new JoinDataSourceStackAnalyzer(ParserContext.JoinDataSource, crossJoin: false));
						AddTemplate(Invariant($@"{ctx} a {joinKeyword2} {keyword2} "), new RowsetFunctionsContextExtender(), new JoinDataSourceStackAnalyzer(ParserContext.JoinDataSource, crossJoin: false));
						AddTemplate(Invariant($@"{ctx} a {joinKeyword2} {keyword2} b."), new AllExpressionContextExtender(new ObjectNameContextExtender(KeywordsType.Template)), new JoinDataSourceStackAnalyzer(ParserContext.JoinDataSource, crossJoin: false));
						// Unlike the cross-join loop, table hints are generated here for every
						// prefix and keyword combination.
						GenerateTableHintsTemplates(Invariant($@"{ctx} a {joinKeyword2} {keyword2} "));
					}
				}
				// Right after ON, the full condition start is expected, which gives JoinCondition.
				AddTemplate(Invariant($@"{ctx} a INNER JOIN b ON "), new AllSearchConditionContextExtender(new ObjectNameContextExtender(KeywordsType.Template)), new JoinConditionStackAnalyzer(ParserContext.JoinCondition));
				// After a comparison operator, BETWEEN, or BETWEEN's AND, the analyzer yields
				// JoinConditionOnColumn.
				AddTemplate(Invariant($@"{ctx} a INNER JOIN b ON c = "), new AllSearchConditionContextExtender(new ObjectNameContextExtender(KeywordsType.Template)), new JoinConditionStackAnalyzer(ParserContext.JoinConditionOnColumn));
				AddTemplate(Invariant($@"{ctx} a INNER JOIN b ON c BETWEEN "), new AllSearchConditionContextExtender(new ObjectNameContextExtender(KeywordsType.Template)), new JoinConditionStackAnalyzer(ParserContext.JoinConditionOnColumn));
				AddTemplate(Invariant($@"{ctx} a INNER JOIN b ON c BETWEEN d AND "), new AllSearchConditionContextExtender(new ObjectNameContextExtender(KeywordsType.Template)), new JoinConditionStackAnalyzer(ParserContext.JoinConditionOnColumn));
				// These three prefixes give the first source a second name before INNER JOIN and
				// chain conditions with AND. The OR variants that follow omit that second name.
				AddTemplate(Invariant($@"{ctx} a a INNER JOIN b ON c = d and e = "), new AllSearchConditionContextExtender(new ObjectNameContextExtender(KeywordsType.Template)), new JoinConditionStackAnalyzer(ParserContext.JoinConditionOnColumn));
				AddTemplate(Invariant($@"{ctx} a a INNER JOIN b ON c = d and e BETWEEN "), new AllSearchConditionContextExtender(new ObjectNameContextExtender(KeywordsType.Template)), new JoinConditionStackAnalyzer(ParserContext.JoinConditionOnColumn));
				AddTemplate(Invariant($@"{ctx} a a INNER JOIN b ON c = d and e BETWEEN d AND "), new AllSearchConditionContextExtender(new ObjectNameContextExtender(KeywordsType.Template)), new JoinConditionStackAnalyzer(ParserContext.JoinConditionOnColumn));
				AddTemplate(Invariant($@"{ctx} a INNER JOIN b ON c = d or e = "), new AllSearchConditionContextExtender(new ObjectNameContextExtender(KeywordsType.Template)), new JoinConditionStackAnalyzer(ParserContext.JoinConditionOnColumn));
				AddTemplate(Invariant($@"{ctx} a INNER JOIN b ON c = d or e BETWEEN "), new AllSearchConditionContextExtender(new ObjectNameContextExtender(KeywordsType.Template)), new JoinConditionStackAnalyzer(ParserContext.JoinConditionOnColumn));
				AddTemplate(Invariant($@"{ctx} a INNER JOIN b ON c = d or e BETWEEN d AND "), new AllSearchConditionContextExtender(new ObjectNameContextExtender(KeywordsType.Template)), new JoinConditionStackAnalyzer(ParserContext.JoinConditionOnColumn));
			}
		}
	}
}
