/*
 * Expands a table-like hint (table, view, table-valued function, table variable or global alias)
 * into select-list and FROM text at the hint location. The object's full name is normalised first.
 * Then either a unique automatic alias qualifies the star and trails the object name, or the
 * hint's generated name qualifies the star. Table-valued functions get empty parentheses. Other
 * hint types return NotProcessed, and checking and unchecking return false.
 */
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using System.Globalization;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.WhiteSpaces;
using SelsaRen.Common.Shared.Helpers;
using SelsaRen.Common.Shared.Enums;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    class SelectListTableHintProcessor : BaseHintProcessor
    {
        #region Constructor

        public SelectListTableHintProcessor(HintCollection hintCollection): base(hintCollection) { }

        #endregion

        #region Implements of BaseHintProcessor class

        public override ProcessHintResult ProcessHint(IHint hint, char typedCharacter)
        {
            BaseHint tableHint = hint as BaseHint;
            if (tableHint == null)
                return ProcessHintResult.NotProcessed;
            if (tableHint.HintType != HintType.Table && tableHint.HintType != HintType.View &&
                tableHint.HintType != HintType.TableValuedFunction && tableHint.HintType != HintType.TableVariable &&
                tableHint.HintType != HintType.GlobalAlias)
                return ProcessHintResult.NotProcessed;

            // Deletion happens before any name is built; every path past the type checks inserts
            // text, so the partial name is never removed without a replacement.
            DeletePartialName();

            // Unquote followed by QuoteObjectName re-applies quoting according to the hint's
            // IsAllowedQuoteName; RemoveDefaultParts then drops the parts it treats as default for
            // this HintCollection.
            ObjectName objectName = tableHint.GetFullName(null, CommonHelper.IsCaseInsensitiveDb(HintCollection.CurrentDbDescription));
            objectName.Unqoute();
            QuoteObjectName(objectName, tableHint.IsAllowedQuoteName);
            ObjectNameHelper.RemoveDefaultParts(objectName, HintCollection, true);
            string objectText = objectName.GetText();

            string fromClause;
            // Aliasing is used only when it is enabled and HintCollection has no
            // CurrentObjectName. With alias t for dbo.Orders this gives t.* FROM dbo.Orders t, and
            // for a function t.* FROM dbo.Fn() t, with From converted to the keyword case.
            if (HintCollection.Autocomplete.Options.UseAutomaticAliasing && HintCollection.CurrentObjectName == null)
            {
               
                bool isAllowedUnderLines = HintCollection.Autocomplete.Options.UseAutomaticAliasing && HintCollection.Autocomplete.Options.UseFirstLettersAlias ? true : false;
                bool withUpperCase = HintCollection.Autocomplete.Options.UseAutomaticAliasing && HintCollection.Autocomplete.Options.UseUpperCaseAlias ? true : false;
                // The alias is made unique against the global aliases with an empty array of extra
                // names and is escaped by EscapeStringIfNeed when needed.
                string uniqueAlias = StringHelper.EscapeStringIfNeed(AliasesHelper.GetUniqueAlias(hint, HintCollection.Autocomplete.GlobalAliases, new string[0], isAllowedUnderLines, withUpperCase));
                fromClause = string.Format(CultureInfo.InvariantCulture, "{0}.* {1} {2}{3} {0}",
                                       uniqueAlias, ConvertStringToKeywordCase("From"),
                                       objectText, hint.HintType == HintType.TableValuedFunction? "()" :  string.Empty);
            }
            else
            {
                // Without aliasing the generated name qualifies the star and no trailing alias
                // follows, e.g. Orders.* FROM dbo.Orders when GenerateObjectName yields Orders.
                fromClause = string.Format(CultureInfo.InvariantCulture, "{0}.* {1} {2}{3}",
                                       GenerateObjectName(tableHint), ConvertStringToKeywordCase("From"),
                                       objectText, hint.HintType == HintType.TableValuedFunction ? "()" : string.Empty);
            }

            HintCollection.InsertTextRange(HintCollection.HintLocation, fromClause);

            return ProcessHintResult.Processed;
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
    }
}
