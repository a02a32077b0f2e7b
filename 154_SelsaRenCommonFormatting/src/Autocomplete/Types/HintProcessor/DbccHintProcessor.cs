/*
 * Inserts a chosen hint as a single-quoted SQL string literal at the hint location, replacing the
 * partial name. Only hints whose HintType bit is set in the BitSet given at construction are
 * accepted. Check and uncheck are not supported, and both return false.
 */
using SelsaRen.Common.GrammarParser;
using System;
using System.Text;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Metadata.ScriptObject;
using SelsaRen.Common.Scripting;
using System.Globalization;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    internal class DbccHintProcessor: BaseHintProcessor
    {
        #region fields
        readonly BitSet m_hintTypes;
        #endregion

        #region ctor & dtor
        public DbccHintProcessor(HintCollection hintCollection, BitSet hintTypes):
            base(hintCollection)
        {
            m_hintTypes = hintTypes;
        }
        #endregion

        #region IHintProcessor implementation
        public override bool CheckHint(IHint hint)
        {
            return false;
        }

        public override bool ProcessHint(IHint hint)
        {
            var objectHint = hint as ObjectHint;
            // Object hints that carry an object use the generated, context-shortened name.
            // Embedded single quotes are doubled, so O'Brien becomes 'O''Brien'.
            if (objectHint != null && m_hintTypes.GetBit((int) objectHint.HintType) && objectHint.Object != null)
            {
                StringBuilder insertText = new StringBuilder();
                insertText.Append(string.Format(CultureInfo.InvariantCulture, "'{0}'", GenerateObjectName(objectHint).Replace("'", "''")));
                
                DeletePartialName();
                HintCollection.InsertTextRange(HintCollection.HintLocation, insertText.ToString());

                return true;
            }

            var baseHint = hint as BaseHint;
            // Any other BaseHint whose type bit is set uses its display name, with quotes doubled
            // the same way.
            if (baseHint != null && m_hintTypes.GetBit((int) baseHint.HintType) && baseHint.DisplayName != null)
            {
                StringBuilder insertText = new StringBuilder();
                insertText.Append(string.Format(CultureInfo.InvariantCulture, "'{0}'", baseHint.DisplayName.Replace("'", "''")));

                DeletePartialName();
                HintCollection.InsertTextRange(HintCollection.HintLocation, insertText.ToString());

                return true;
            }

            // Any hint that is not accepted is left for other processors, and nothing is edited.
            return false;
        }

        public override bool UnCheckHint(IHint hint)
        {
            return false;
        }
        #endregion
    }
}
