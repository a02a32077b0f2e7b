/*
 * Inserts a selected hint as a single-quoted string literal at the hint location. An ObjectHint
 * whose type bit is set and whose Object is non-null uses its generated object name. Otherwise, a
 * BaseHint whose type bit is set uses its DisplayName. Embedded single quotes are doubled, so
 * O'Brien becomes 'O''Brien'. Checking and unchecking return false.
 */
using System;
using System.Text;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Globalization;
using SelsaRen.Common.Formatting.WhiteSpaces;
using SelsaRen.Common.Shared.Enums;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    class DbccHintProcessor : BaseHintProcessor
    {
        #region Private member

        /// <summary>
        /// Indexed by the integer value of HintType; a cleared bit makes ProcessHint skip that
        /// type.
        /// </summary>
        private readonly BitSet m_hintTypes;

        #endregion

        #region Constructor

        public DbccHintProcessor(HintCollection hintCollection, BitSet hintTypes): base(hintCollection) 
        {
            m_hintTypes = hintTypes;
        }

        #endregion

        #region Implements of BaseHintProcessor class

        public override bool ProcessHint(IHint hint)
        {
            ObjectHint objectHint = hint as ObjectHint;
            if(objectHint != null && m_hintTypes.GetBit((int)objectHint.HintType) && objectHint.Object != null)
            {
                StringBuilder text = new StringBuilder();
                text.Append(string.Format(CultureInfo.InvariantCulture, "'{0}'", GenerateObjectName(objectHint).Replace("'", "''")));
                // The partial name is deleted before the literal is inserted at HintLocation; no
                // cursor move is made here.
                DeletePartialName();
                HintCollection.InsertTextRange(HintCollection.HintLocation, text.ToString());
                return true;
            }

            // Fallback for hints that failed the first test; a null DisplayName leaves the hint
            // unprocessed and returns false.
            BaseHint baseHint = hint as BaseHint;
            if (baseHint != null && m_hintTypes.GetBit((int)baseHint.HintType) && baseHint.DisplayName != null)
            {
                StringBuilder text = new StringBuilder();
                text.Append(string.Format(CultureInfo.InvariantCulture, "'{0}'", baseHint.DisplayName.Replace("'", "''")));
                DeletePartialName();
                HintCollection.InsertTextRange(HintCollection.HintLocation, text.ToString());
                return true;
            }

            return false;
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
