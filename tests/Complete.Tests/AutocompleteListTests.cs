using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Complete;
using Xunit;

namespace Complete.Tests
{
    // Autocomplete job (CPL-2, CPL-8): the order the hint list (AutoCompleteGridExForm, filled through AutocompleteHelper)
    // gives the kinds 154 offers in a parser context. Generating the hints tokenizes the script through 145, whose grammar
    // tables are missing, and AutocompleteHelper's tooltip form calls user32's GetForegroundWindow, which Mono lacks, so
    // the list's ordering rule is taken through GridExFormHelper, as the list's comparer calls it.
    public class AutocompleteListTests
    {
        private static int Rank(ParserContext context, HintType type)
        {
            Type helper = typeof(AutocompleteHelper).Assembly.GetType("SelsaRen.Complete.Helpers.GridExFormHelper", true);
            MethodInfo method = helper.GetMethod("GetHintTypeSortIndex", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return (int)method.Invoke(null, new object[] { context, type });
        }

        [Fact]
        public void AfterSelectStarFromTheListOffersAliasesThenTablesViewsKeywordsAndFunctions()
        {
            // "SELECT * FROM |" is 154's FromDataSource context; "DELETE FROM t FROM |" its DeleteFromDataSource.
            foreach (ParserContext context in new[] { ParserContext.FromDataSource, ParserContext.DeleteFromDataSource })
            {
                var kinds = new List<HintType> { HintType.ScalarFunction, HintType.Keyword, HintType.View, HintType.Table, HintType.LocalAlias, HintType.Column };
                kinds.Sort((a, b) =>
                {
                    int ra = Rank(context, a), rb = Rank(context, b);
                    return ra == -1 || rb == -1 ? (ra == rb ? 0 : ra == -1 ? 1 : -1) : ra.CompareTo(rb);
                });
                Assert.Equal(new[] { HintType.LocalAlias, HintType.Table, HintType.View, HintType.Keyword, HintType.ScalarFunction, HintType.Column }, kinds.ToArray());
                Assert.Equal(Rank(context, HintType.ScalarFunction), Rank(context, HintType.TableValuedFunction));
            }

            // After EXEC, every kind of procedure comes first; in the select list, functions before columns.
            Assert.Equal(1, Rank(ParserContext.ExecuteModuleName, HintType.Procedure));
            Assert.Equal(1, Rank(ParserContext.ExecuteModuleName, HintType.SystemProcedure));
            Assert.True(Rank(ParserContext.SelectList, HintType.ScalarFunction) < Rank(ParserContext.SelectList, HintType.Column));
        }

        private static string LastStatementType(string text)
        {
            Type lexer = typeof(AutocompleteHelper).Assembly.GetType("SelsaRen.Complete.SimpleLexicalHelper", true);
            MethodInfo method = lexer.GetMethod("GetLastStatementType", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return method.Invoke(null, new object[] { text }).ToString();
        }

        [Fact]
        public void TheLastStatementIsReadPastADivisionAndPastALineComment()
        {
            // The helper asks whether the caret's statement is an EXEC from the kind of the last statement typed.
            Assert.Equal("Execute", LastStatementType("SELECT a / 2 FROM t\nEXEC p"));
            Assert.Equal("Execute", LastStatementType("SELECT a FROM t -- all rows\nEXEC p"));
            Assert.Equal("Execute", LastStatementType("SELECT a FROM t -- all rows\r\nEXEC p"));
            Assert.Equal("Select", LastStatementType("EXEC p /* a comment */ SELECT a FROM t"));
        }

        [Fact]
        public void TheLastStatementIsReadPastAUnicodeString()
        {
            Assert.Equal("Execute", LastStatementType("SELECT a FROM t WHERE b LIKE N'x%'\nEXEC p"));
        }
    }
}
