/*
 * Completes a select list from a chosen table-like hint by inserting a star selection followed by
 * a FROM clause for that object. Multi-selection is not offered, since CheckHint and UnCheckHint
 * return false. Every insertion therefore happens in ProcessHint, which replaces the partially
 * typed name at the hint location.
 */
using System.Globalization;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Refactoring.Helpers;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    internal class SelectListTableHintProcessor : BaseHintProcessor
    {
        #region Constructors

        public SelectListTableHintProcessor(HintCollection hintCollection) : base(hintCollection)
        {
        }

        #endregion

        #region Implementations of IHintProcessor

        public override bool CheckHint(IHint hint)
        {
            return false;
        }

        public override ProcessHintResult ProcessHint(IHint hint, char typedCharacter)
        {
            BaseHint objectHint = hint as BaseHint;
            if (objectHint == null)
                return ProcessHintResult.NotProcessed;
            // Only tables, views, table-valued functions, table variables and global aliases are
            // handled; any other hint is left to other processors.
            if (objectHint.HintType != HintType.Table && objectHint.HintType != HintType.View && objectHint.HintType != HintType.TableValuedFunction && objectHint.HintType != HintType.TableVariable && objectHint.HintType != HintType.GlobalAlias)
                return ProcessHintResult.NotProcessed;
            // The partial name is removed first so that the generated text replaces what the user
            // typed.
            DeletePartialName();
            // The full name is unquoted, then requoted as far as the hint allows, then stripped of
            // default parts, so the FROM target is as short as the current context permits.
            var objectName =  objectHint.GetFullName(null, CommonHelper.IsCaseInsensitiveDb(HintCollection.CurrentDbDescription));
            objectName.Unqoute();
            QuoteObjectName(objectName, objectHint.IsAllowedQuoteName);
            ObjectNameHelper.RemoveDefaultParts(objectName, HintCollection);
            string tableName = objectName.GetText();
            string insertText;

            // Aliasing applies only when no object name is being typed. The alias then serves as
            // both the star prefix and the trailing alias: alias c and table Customers give "c.*
            // FROM Customers c", with FROM in the configured keyword case. Table-valued functions
            // get "()" after the name.
            if (HintCollection.Autocomplete.Options.UseAutomaticAliasing && HintCollection.CurrentObjectName == null)
            {
                string alias = StringHelper.EscapeStringIfNeed(
                                            AliasesHelper.GetUniqueAlias(
                                            hint, 
                                            HintCollection.Autocomplete.GlobalAliases,
                                            new string[] {}, 
                                            HintCollection.Autocomplete.Options.UseAutomaticAliasing && HintCollection.Autocomplete.Options.UseFirstLettersAlias, 
                                            HintCollection.Autocomplete.Options.UseAutomaticAliasing && HintCollection.Autocomplete.Options.UseUpperCaseAlias));
                
                insertText = string.Format(CultureInfo.InvariantCulture,"{0}.* {1} {2}{3} {0}", alias,
                ConvertStringToKeywordCase("From"), tableName, hint.HintType == HintType.TableValuedFunction ? "()" : string.Empty);
            }
            else
            {
                // Without aliasing, the star is prefixed by the generated object name, and no
                // alias follows the table.
                insertText = string.Format(CultureInfo.InvariantCulture, "{0}.* {1} {2}{3}", GenerateObjectName(objectHint),
                ConvertStringToKeywordCase("From"), tableName, hint.HintType == HintType.TableValuedFunction ? "()" : string.Empty);
            }
            
            HintCollection.InsertTextRange(HintCollection.HintLocation, insertText);
            return ProcessHintResult.Processed;
        }

        public override bool UnCheckHint(IHint hint)
        {
            return false;
        }

        #endregion
    }
}
