/*
 * Inserts the text for a chosen autocomplete hint, with the text picked by hint type: keywords,
 * columns, functions, methods, snippets, partition functions, sized character types, and a
 * generated object name for any other type. ProcessHint deletes the partially typed name first. It
 * then builds the text and an optional cursor location, inserts the text at
 * HintCollection.HintLocation, and moves the cursor. Cursor positions come from replaying the
 * inserted prefix through Location.ProcessText, starting at the hint location, so they hold only
 * because the text goes in at that same location. Checking and unchecking hints are not supported,
 * and both report false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using static SelsaRen.Common.Formatting.Metadata.BaseScriptObject;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    internal class DefaultHintProcessor : BaseHintProcessor
    {
        /// <summary>
        /// Hints whose display name is in this list are inserted bare, without parentheses, as in
        /// SELECT CURRENT_TIMESTAMP. The match is exact and case-sensitive.
        /// </summary>
        private static readonly List<string> SystemFunctions = new List<string> { "SYSTEM_USER", "CURRENT_TIMESTAMP", "CURRENT_USER", };

        internal DefaultHintProcessor(HintCollection hintCollection)
            : base(hintCollection)
        { }
        public override bool CheckHint(IHint hint)
        {
            return false;
        }

        public override ProcessHintResult ProcessHint(IHint hint, char typedCharacter)
        {
            // Stays Processed unless a function or method branch asks the caller to swallow a
            // typed '(' because the inserted text already holds one.
            ProcessHintResult processHintResult = ProcessHintResult.Processed;

            // Runs for every hint type, including snippets, which insert nothing through
            // InsertTextRange and hand the text to SnippetSource instead.
            DeletePartialName();

            String textForInsert = null;
            Location newCursorLocation = null;
            // Null when the hint is not a BaseHint; the function and default branches then leave
            // the text null, and the display name is used below.
            BaseHint foundBaseHint = hint as BaseHint;

            // Set only by the snippet branch, to skip the plain insert below.
            bool processSnippet = false;

            switch (hint.HintType)
            {
                case HintType.Keyword:

                    KeywordHint foundKeywordHint = hint as KeywordHint;
                    if (foundKeywordHint != null)
                    {
                        textForInsert = foundKeywordHint.DisplayName;
                    }
                    break;

                case HintType.Column:

                    textForInsert = GetTextForInsertColumn(hint);
                    break;

                case HintType.ScalarFunction:
                case HintType.SystemAggregate:

                    textForInsert = GetTextForInsertFunction(textForInsert, foundBaseHint, out newCursorLocation);

                    // A cursor location is set only for functions that take parameters, so only
                    // then is a typed '(' suppressed. For example, choosing a function f while
                    // typing '(' inserts 'f()' with the cursor between the brackets, and no second
                    // '(' is added.
                    if (newCursorLocation != null && typedCharacter == '(')
                    {
                        processHintResult = ProcessHintResult.ProcessedAndSuppressKey;
                    }

                    break;

                case HintType.Method:

                    GetTextForInsertMethod(hint, out textForInsert, out newCursorLocation);

                    // Unlike functions, methods suppress a typed '(' whether or not parentheses
                    // were inserted, including static methods marked as properties.
                    if (typedCharacter == '(')
                    {
                        processHintResult = ProcessHintResult.ProcessedAndSuppressKey;
                    }

                    break;

                case HintType.Snippet:

                    SnippetHint snippetHint = hint as SnippetHint;
                    if (snippetHint != null)
                    {

                        HintCollection.Autocomplete.SnippetSource.LoadSnippet(snippetHint.Snippet);
                        processSnippet = true;

                    }
                    break;

                case HintType.PartitionFunction:

                    // Walks backwards from the hint location one column per pass, reading the
                    // growing text range up to the hint location, to find which statement prefix
                    // precedes the name. With the hint at column 30, the first pass reads 29 to 30
                    // and the next reads 28 to 30.
                    GetTextRangeHandler getTextRangeEventHandler = HintCollection.Autocomplete.GetTextRange;
                    Location lastLocation = HintCollection.HintLocation.Clone();
                    int count = 1;

                    do
                    {
                        string lastWord = getTextRangeEventHandler(HintCollection.TabKey,
                            new Location(lastLocation.Position, lastLocation.Line, lastLocation.Column - count), HintCollection.HintLocation);
                        count++;

                        // Only after this prefix is the name inserted as a call with parentheses
                        // and a cursor. After the CREATE PARTITION SCHEME prefix, an empty range
                        // or a line break, the loop stops with no text, and the plain display name
                        // is inserted below.
                        if (string.Equals(lastWord, "ALTER PARTITION FUNCTION ", StringComparison.OrdinalIgnoreCase))
                        {
                            textForInsert = GetTextForInsertFunction(null, foundBaseHint, out newCursorLocation);
                            break;
                        }

                        if (string.Equals(lastWord, "CREATE PARTITION SCHEME name AS PARTITION ", StringComparison.OrdinalIgnoreCase))
                        {
                            break;
                        }

                        if (!string.IsNullOrEmpty(lastWord))
                        {
                            // A range beginning with a carriage return means the scan has crossed
                            // into the previous line.
                            if (lastWord.ElementAt(0) == '\r')
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    } while (true);

                    break;

                case HintType.DataType:

                    // Only these four names, compared case-insensitively, get parentheses.
                    // 'varchar' becomes 'varchar()' with the cursor placed after '(' so a length
                    // can be typed.
                    if (string.Equals(hint.DisplayName, "nvarchar", StringComparison.OrdinalIgnoreCase) ||
                        string.Equals(hint.DisplayName, "varchar", StringComparison.OrdinalIgnoreCase) ||
                        string.Equals(hint.DisplayName, "nchar", StringComparison.OrdinalIgnoreCase) ||
                        string.Equals(hint.DisplayName, "char", StringComparison.OrdinalIgnoreCase))
                    {
                        textForInsert = hint.DisplayName + "(";
                        Location location = HintCollection.HintLocation.Clone();
                        char chrTemp = '\0';
                        location.ProcessText(textForInsert, ref chrTemp);
                        newCursorLocation = location;
                        textForInsert += ")";
                    }
                    break;

                default:

                    if (foundBaseHint != null)
                    {
                        textForInsert = GenerateObjectName(foundBaseHint);
                    }
                    break;
            }

            // Any branch that left the text null falls back to the display name, so every
            // non-snippet hint inserts something.
            if (!processSnippet)
            {
                if (textForInsert == null)
                {
                    textForInsert = hint.DisplayName;
                }

                HintCollection.InsertTextRange(HintCollection.HintLocation, textForInsert);
            }

            // Runs after the insert, because the location was computed as if the text were already
            // present.
            if (newCursorLocation != null)
            {
                HintCollection.SetCursor(newCursorLocation);
            }

            return processHintResult;

        }

        public override bool UnCheckHint(IHint hint)
        {
            return false;
        }

        /// <summary>
        /// Copies the hint location and advances it over each character of the text; chrTemp
        /// carries the previous character between steps. The result is where the cursor lands at
        /// the end of that text.
        /// </summary>
        private Location GetNewCursorLocation(string text)
        {
            Location resultLocation = new Location(HintCollection.HintLocation);
            char chrTemp = '\0';
            resultLocation.ProcessText(text, ref chrTemp);
            return resultLocation;
        }

        private string GetTextForInsertColumn(IHint hint)
        {
            string textForInsert = string.Empty;

            // A wildcard's parent name, when present, is generated and passed as the alias to use.
            // The current object name, the bracket option, the aliases in use and the owner-name
            // option all go to GetCodeString.
            if (hint is ColumnWildcardHint)
            {
                string usedAlias = String.Empty;

                var wildcardHintParent = ((ColumnWildcardHint)hint).ParentName;
                if (wildcardHintParent != null)
                {
                    usedAlias = GenerateObjectName(wildcardHintParent, true, false);
                }

                textForInsert = (hint as ColumnWildcardHint).GetCodeString(HintCollection.CurrentObjectName == null,
                    InsertSquareBracketsForIdentifiers, GetUsedAliases(), usedAlias,
                    HintCollection.Autocomplete.Options.InsertColumnOwnerName);
                return textForInsert;
            }

            if (hint is IColumnHint)
            {
                var parent = hint.Parent as BaseHint;

                // Quoting is allowed unless the parent is a BaseHint that forbids quoted names.
                bool allowQuote = parent == null || parent.IsAllowedQuoteName;

                // With the owner-name option on, the full column name is built from the current
                // object name, with case sensitivity taken from the current database description.
                if (HintCollection.Autocomplete.Options.InsertColumnOwnerName)
                {
                    textForInsert = GenerateObjectName(((IColumnHint)hint).GetFullColumnName(HintCollection.CurrentObjectName,
                        CommonHelper.IsCaseInsensitiveDb(HintCollection.CurrentDbDescription)), allowQuote, false);
                }
                else
                {
                    textForInsert = hint.DisplayName;
                }
            }

            // A column hint of neither kind returns an empty string rather than null, so the
            // display-name fallback in ProcessHint does not apply to it.
            return textForInsert;
        }

        /// <summary>
        /// Builds 'name(' plus ')' for a function hint and sets the cursor between the brackets
        /// when the function takes parameters. The incoming text is returned unchanged only when
        /// baseHint is null, and the cursor stays null in that case.
        /// </summary>
        private string GetTextForInsertFunction(string textForInsert, BaseHint baseHint, out Location newCursorLocation)
        {
            newCursorLocation = null;

            if (baseHint == null)
            {
                return textForInsert;
            }

            // use ' due to : SELECT CURRENT_TIMESTAMP
            textForInsert = IsSystemFunctionWithoutParentheses(baseHint) ?
                string.Format(GenerateObjectName(baseHint)) :
                string.Format(CultureInfo.InvariantCulture, "{0}(", GenerateObjectName(baseHint));

            // Assumed true unless a recognised hint kind says otherwise. An ObjectHint loads its
            // sub items before HasParameters is read. When several casts succeed, the last check
            // wins.
            bool hasParameters = true;

            SystemFunctionHint foundSystemFunctionHint = baseHint as SystemFunctionHint;

            if (foundSystemFunctionHint != null)
            {
                hasParameters = foundSystemFunctionHint.HasParameters;
            }

            ObjectHint foundObjectHint = baseHint as ObjectHint;

            if ((foundObjectHint != null) && (foundObjectHint.Object != null))
            {
                foundObjectHint.InternalLoadSubItems();
                hasParameters = foundObjectHint.HasParameters;
            }

            ScriptObjectHint foundScriptObjectHint = baseHint as ScriptObjectHint;
            if (foundScriptObjectHint != null)
            {
                hasParameters = foundScriptObjectHint.HasParameters;
            }

            // For a function SUM with parameters, the cursor is computed after 'SUM(' before ')'
            // is appended. A system function in the list gets neither parentheses nor a cursor
            // shift beyond its name.
            if (hasParameters)
            {
                newCursorLocation = GetNewCursorLocation(textForInsert);
            }

            textForInsert = IsSystemFunctionWithoutParentheses(baseHint) ?
                string.Format(textForInsert) :
                string.Format(CultureInfo.InvariantCulture, "{0})", textForInsert);

            return textForInsert;
        }

        /// <summary>
        /// Builds a method call with the cursor set right after the last character before ')'. When
        /// no parentheses are added, the cursor is set at the end of the name.
        /// </summary>
        private void GetTextForInsertMethod(IHint hint, out string textForInsert, out Location newCursorLocation)
        {
            bool includeParentheses = true;
            System.Text.StringBuilder textForInsertBuilder = new System.Text.StringBuilder();

            StaticMethodHint staticMethodHint = hint as StaticMethodHint;

            if (staticMethodHint != null)
            {
                textForInsertBuilder.Append(staticMethodHint.GetInsertText(InsertSquareBracketsForIdentifiers));
                // Static method hints marked as properties are inserted without parentheses.
                includeParentheses = !staticMethodHint.IsProperty;
            }
            else
            {
                textForInsertBuilder.AppendFormat(CultureInfo.InvariantCulture, "{0}", GetQuoteIdentifierName(hint.DisplayName));
            }

            if (includeParentheses)
            {
                textForInsertBuilder.Append("(");
            }

            newCursorLocation = GetNewCursorLocation(textForInsertBuilder.ToString());

            if (includeParentheses)
            {
                textForInsertBuilder.Append(")");
            }

            textForInsert = textForInsertBuilder.ToString();

        }

        /// <summary>
        /// Maps each data source's Description to its DisplayName, taken from the alias hints, for
        /// use by wildcard column expansion.
        /// </summary>
        private Dictionary<string, string> GetUsedAliases()
        {
            var usedAliases = new Dictionary<string, string>();
            if (HintCollection.AliasHints != null)
            {
                foreach (var hint in HintCollection.AliasHints.DataSourcesForColumns)
                {
                    // Entries are added only while at least one alias exists. A repeated
                    // Description makes Add throw; the exception is logged and the first mapping
                    // is kept.
                    if (hint.Description != null
                        && !string.IsNullOrEmpty(hint.DisplayName)
                        && (HintCollection.AliasHints.Aliases.Count > 0)
                    )
                    {
                        try
                        {
                            usedAliases.Add(hint.Description, hint.DisplayName);
                        }
                        catch (Exception ex)
                        {
                            FormattingLogger.Instance.Exception(ex);
                        }
                    }
                }
            }
            return usedAliases;
        }

        /// <summary>
        /// Uses ordinal, case-sensitive equality, so 'current_timestamp' does not match and still
        /// gets parentheses.
        /// </summary>
        private static bool IsSystemFunctionWithoutParentheses(BaseHint baseHint)
        {
            return (SystemFunctions.Any(systemFunction => baseHint.DisplayName.Equals(systemFunction)));
        }
    }
}
