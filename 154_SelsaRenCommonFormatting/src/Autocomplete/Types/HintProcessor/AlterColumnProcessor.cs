/*
 * Handles column hints by replacing the partially typed name in the editor with the hint's quoted
 * name. It never marks or unmarks hints, and any other hint type is reported as not processed and
 * left untouched.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    internal class AlterColumnProcessor : BaseHintProcessor
    {
        public AlterColumnProcessor(HintCollection hintCollection)
            : base(hintCollection) {
        }

        public override bool CheckHint(IHint hint) {
            return false;
        }

        public override ProcessHintResult ProcessHint(IHint hint, char typedCharacter) {
            // Only column hints are handled; typedCharacter plays no part in the result.
            if (hint.HintType == HintType.Column) {
                string strHintName = null;

                strHintName = GetQuoteHintName(hint);

                DeletePartialName();
                //insert text for hint column name as quoted name
                HintCollection.InsertTextRange(HintCollection.HintLocation, strHintName);

                return ProcessHintResult.Processed;
            }

            return ProcessHintResult.NotProcessed;
        }

        public override bool UnCheckHint(IHint hint) {
            return false;
        }
    }
}
