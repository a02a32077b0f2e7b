/*
 * Inserts the text for a single selected hint: keywords, columns, functions, methods, snippets,
 * partition functions, sized character types, and other object names. ProcessHint first deletes
 * the partially typed name, then builds text for the hint type, inserts it at the hint location
 * and, when a cursor target was computed, moves the cursor there. Function and method inserts
 * place the cursor just after the opening parenthesis. They also ask the caller to suppress the
 * key when the user triggered insertion by typing '('. Checking and unchecking hints are not
 * supported and always return false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Metadata;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    /// <summary>
    /// class process selected hints to paste in editor.
    /// </summary>
    internal class DefaultHintProcessor : BaseHintProcessor
    {
        internal DefaultHintProcessor(HintCollection hintCollection)
            : base(hintCollection)
        {
        }

        #region Public methods

        /// <summary>
        /// Every insertion is made at HintCollection.HintLocation, after the partial name there has
        /// been removed. Cursor targets are computed from the same location, so they line up with
        /// the inserted text.
        /// </summary>
        public override ProcessHintResult ProcessHint(IHint hint, char typedCharacter)
        {
            ProcessHintResult result = ProcessHintResult.Processed;

            DeletePartialName();

            string textForInsert = null;
            Location newCursorLocation = null;
            var baseHint = hint as BaseHint;
            bool isHintWithSnippet = false;

            switch (hint.HintType)
            {
                case HintType.Keyword:
                    var keywordHint = hint as KeywordHint;
                    if (keywordHint != null)
                    {
                        // A Keyword hint that is not a KeywordHint leaves the text null, which
                        // falls back to DisplayName below.
                        textForInsert = keywordHint.DisplayName;
                    }
                    break;
                case HintType.Column:
                    textForInsert = GetTextForInsertColumn(hint);
                    break;

                case HintType.ScalarFunction:
                case HintType.SystemAggregate:
                    textForInsert = GetTextForInsertFunction(textForInsert, baseHint, ref newCursorLocation);
                    // The key is suppressed only when a cursor target exists, which means the
                    // function takes parameters, and '(' was typed; this keeps the typed
                    // parenthesis from doubling the inserted one.
                    if (newCursorLocation != null && typedCharacter == '(')
                    {
                        result = ProcessHintResult.ProcessedAndSuppressKey;
                    }
                    break;

                case HintType.Method:
                    GetTextForInsertMethod(hint, 
                        out textForInsert, out newCursorLocation);

                    // Methods suppress a typed '(' unconditionally, because a cursor target is
                    // always produced for them.
                    if (typedCharacter == '(')
                    {
                        result = ProcessHintResult.ProcessedAndSuppressKey;
                    }
                    break;

                case HintType.Snippet:
                    var snippetHint = hint as SnippetHint;
                    if (snippetHint != null)
                    {
                        // A snippet is handed to the snippet source instead of being inserted as
                        // text, so no text is inserted for it below.
                        HintCollection.Autocomplete.SnippetSource.LoadSnippet(snippetHint.Snippet);
                        isHintWithSnippet = true;
                    }
                    break;

                case HintType.PartitionFunction:
                    GetTextRangeHandler getTextFunction = HintCollection.Autocomplete.GetTextRange;
                    Location currentLocation = HintCollection.HintLocation.Clone();
                    // Each pass reads one more character to the left of the hint location: the
                    // range from column minus n up to the hint location, so the first pass reads
                    // one character, then two, and so on.
                    int indentCorretcion = 1;

                    while (true)
                    {
                        string prevText = getTextFunction(HintCollection.TabKey,
                            new Location(currentLocation.Position, currentLocation.Line,
                                currentLocation.Column - indentCorretcion), HintCollection.HintLocation);

                        indentCorretcion += 1;

                        // Function text with parentheses is produced only after ALTER PARTITION
                        // FUNCTION. The loop also ends at the CREATE PARTITION SCHEME text, at a
                        // carriage return or at an empty read. In those cases no text is built,
                        // and DisplayName is inserted.
                        if (string.Equals(prevText, "ALTER PARTITION FUNCTION ", StringComparison.OrdinalIgnoreCase))
                        {
                            textForInsert = GetTextForInsertFunction(null,
                                baseHint, ref newCursorLocation);
                            break;
                        }

                        if (string.Equals(prevText, "CREATE PARTITION SCHEME name AS PARTITION ", StringComparison.OrdinalIgnoreCase))
                        {
                            break;
                        }
                        else if (!string.IsNullOrEmpty(prevText))
                        {
                            if (prevText.ElementAt(0) == '\r')
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    break;

                case HintType.DataType:
                    // Only these four case-insensitive type names get an empty size list with the
                    // cursor inside: "varchar" becomes "varchar(", the cursor is placed after it,
                    // and the final text is "varchar()".
                    if (string.Equals(hint.DisplayName, "nvarchar",
                            StringComparison.OrdinalIgnoreCase) ||
                        string.Equals(hint.DisplayName, "varchar",
                            StringComparison.OrdinalIgnoreCase) ||
                        string.Equals(hint.DisplayName, "nchar",
                            StringComparison.OrdinalIgnoreCase) ||
                        string.Equals(hint.DisplayName, "char",
                            StringComparison.OrdinalIgnoreCase))
                    {
                        textForInsert = hint.DisplayName + "(";

                        Location newCursorLocationTemp = HintCollection.HintLocation.Clone();
                        char futureTokenType = '\0';
                        newCursorLocationTemp.ProcessText(textForInsert, ref futureTokenType);
                        newCursorLocation = newCursorLocationTemp;

                        textForInsert += ")";
                    }
                    break;

                default:
                    if (baseHint != null)
                    {
                        textForInsert = GenerateObjectName(baseHint);
                    }
                    break;
            }

            if (!isHintWithSnippet)
            {
                // Null text from any branch falls back to the hint's DisplayName. An empty string
                // is kept as is.
                if (textForInsert == null)
                {
                    textForInsert = hint.DisplayName;
                }

                HintCollection.InsertTextRange(HintCollection.HintLocation, textForInsert);
            }

            if (newCursorLocation != null)
            {
                HintCollection.SetCursor(newCursorLocation);
            }

            return result;
        }

        public override bool CheckHint(IHint hint)
        {
            return false;
        }

        public override bool UnCheckHint(IHint hint)
        {
            return false;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Matched with ordinal, case-sensitive Equals, so only these exact upper-case names are
        /// inserted without parentheses.
        /// </summary>
        private static readonly List<string> s_systemFunctions = new List<string> { "SYSTEM_USER", "CURRENT_TIMESTAMP", "CURRENT_USER" };

        /// <summary>
        /// Check baseHint is system function without parentheses
        /// </summary>
        private static bool IsSystemFunctionWithoutParentheses(BaseHint baseHint)
        {
            return s_systemFunctions.Any(systemFunction => baseHint.DisplayName.Equals(systemFunction));
        }

        private void GetTextForInsertMethod(IHint hint, out string textForInsert, 
            out Location newCursorLocation)
        {
            // Static properties skip both parentheses. Every other method gets "name(" and the
            // cursor after '(', then the closing ')' is appended, so the cursor lands between
            // them.
            bool addParenthesis = true;

            var textForInsertStringBuilder = new StringBuilder();
            var staticMethodHint = hint as StaticMethodHint;
            if (staticMethodHint != null)
            {
                textForInsertStringBuilder.Append(staticMethodHint.GetInsertText(InsertSquareBracketsForIdentifiers));
                // Don't add parenthesis for static properties.
                addParenthesis = !staticMethodHint.IsProperty;
            }
            else
            {
                textForInsertStringBuilder.AppendFormat(CultureInfo.InvariantCulture, "{0}",
                    GetQuoteIdentifierName(hint.DisplayName));
            }

            if (addParenthesis)
            {
                textForInsertStringBuilder.Append("(");
            }

            // The cursor target is measured before ')' is appended. For a property it falls at the
            // end of the inserted name.
            newCursorLocation = GetNewCursorLocation(textForInsertStringBuilder.ToString());

            if (addParenthesis)
            {
                textForInsertStringBuilder.Append(")");
            }

            textForInsert = textForInsertStringBuilder.ToString();
        }

        /// <summary>
        /// Calculate new cursor position in Rich Edit
        /// </summary>
        /// <param name="text">Text which will be insert from hints</param>
        /// <returns>new cursor position</returns>
        private Location GetNewCursorLocation(string text)
        {
            Location newCursorLocation = new Location(HintCollection.HintLocation);

            char futureType = '\0';
            newCursorLocation.ProcessText(text, ref futureType);

            return newCursorLocation;
        }

        private string GetTextForInsertFunction(string textForInsert, 
            BaseHint baseHint, ref Location newCursorLocation)
        {
            if (baseHint == null)
            {
                return textForInsert;
            }

            // System functions without parentheses, such as CURRENT_USER, keep the bare name;
            // others get "name(" here and the closing ')' at the end.
            textForInsert = IsSystemFunctionWithoutParentheses(baseHint) ? string.Format(GenerateObjectName(baseHint)) :
                string.Format(CultureInfo.InvariantCulture, "{0}(", GenerateObjectName(baseHint));

            // The parameter flag defaults to true. SystemFunctionHint, then ObjectHint (after
            // loading its sub-items) and then ScriptObjectHint may each override it, and the last
            // matching check wins.
            bool functionHasParameters = true;
            var systemFunction = baseHint as SystemFunctionHint;
            if (systemFunction != null)
            {
                functionHasParameters = systemFunction.HasParameters;
            }

            ObjectHint objectHint = baseHint as ObjectHint;
            if (objectHint != null && objectHint.Object != null)
            {
                objectHint.InternalLoadSubItems();
                functionHasParameters = objectHint.HasParameters;
            }

            var scriptObjectHint = baseHint as ScriptObjectHint;
            if (scriptObjectHint != null)
            {
                functionHasParameters = scriptObjectHint.HasParameters;
            }

            if (functionHasParameters)
            {
                // Calculate new position in editor for cursor for object with autogenerated parameters
                newCursorLocation = GetNewCursorLocation(textForInsert);
            }

            textForInsert = IsSystemFunctionWithoutParentheses(baseHint) ?
                string.Format(textForInsert) : string.Format(CultureInfo.InvariantCulture, "{0})", textForInsert);
            
            return textForInsert;
        }

        private Dictionary<string, string> GetUsedAliases()
        {
            // Maps each data source description to its alias name, and only when the alias hints
            // hold at least one alias.
            var usedAliases = new Dictionary<string, string>();

            if (HintCollection.AliasHints != null)
            {
                foreach (var alias in HintCollection.AliasHints.DataSourcesForColumns)
                {
                    if (alias.Description != null && !string.IsNullOrEmpty(alias.DisplayName) && HintCollection.AliasHints.Aliases.Count > 0)
                    {
                        try
                        {
                            // A repeated description makes Add throw. The exception is logged, and
                            // the first mapping is kept.
                            usedAliases.Add(alias.Description, alias.DisplayName);
                        }
                        catch (Exception e)
                        {
                            FormattingLogger.Instance.Exception(e);
                        }
                    }
                }
            }

            return usedAliases;
        }

        private string GetTextForInsertColumn(IHint hint)
        {
            string textForInsert = string.Empty;

            var columnWildcardHint = hint as ColumnWildcardHint;
            if (columnWildcardHint != null)
            {
                string parentName = string.Empty;
                if (columnWildcardHint.ParentName != null)
                {
                    // The wildcard's parent name always goes through GenerateObjectName with
                    // quoting allowed, so the user's partial-text quote style applies.
                    parentName = GenerateObjectName(columnWildcardHint.ParentName, true);
                }

                textForInsert = columnWildcardHint.GetCodeString(HintCollection.CurrentObjectName == null, InsertSquareBracketsForIdentifiers, GetUsedAliases(), parentName,
                    HintCollection.Autocomplete.Options.InsertColumnOwnerName);
            }
            else
            {
                var columnHint = hint as IColumnHint;
                if (columnHint != null)
                {
                    var parentHint = hint.Parent as BaseHint;
                    // Quoting is allowed unless the parent is a BaseHint that forbids it.
                    var canQuote = parentHint == null || parentHint.IsAllowedQuoteName;

                    // Ignore InsertColumnOwnerName, if we are in create index column
                    if (HintCollection.Autocomplete.Options.InsertColumnOwnerName && HintCollection.ActiveContext != ParserContextAnalyzer.ParserContext.CreateIndexColumn)
                    {
                        // The full column name is built relative to the current object, with the
                        // database's case sensitivity taken into account, then trimmed and quoted
                        // like any object name.
                        textForInsert = GenerateObjectName(columnHint.GetFullColumnName(HintCollection.CurrentObjectName, CommonHelper.IsCaseInsensitiveDb(HintCollection.CurrentDbDescription)), canQuote);
                    }
                    else
                    {
                        textForInsert = columnHint.DisplayName;
                    }
                }
            }

            // A hint that is neither a wildcard nor an IColumnHint returns an empty string, which
            // ProcessHint inserts without the DisplayName fallback.
            return textForInsert;
        }

        #endregion
    }
}
