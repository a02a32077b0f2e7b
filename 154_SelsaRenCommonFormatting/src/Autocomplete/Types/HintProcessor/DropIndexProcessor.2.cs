/*
 * Inserts an index hint's generated name at the hint location. When the hint carries an index
 * object, the name is followed by ON and the qualified name of the index's parent, e.g. IX_Name ON
 * dbo.Orders, with ON in the configured keyword case. Any other hint, or an IndexHint whose
 * HintType is not Index, returns false.
 */
using System;
using System.Text;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.WhiteSpaces;
using SelsaRen.Common.Shared.Enums;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    class DropIndexProcessor : BaseHintProcessor
    {
        #region Constructor

        public DropIndexProcessor(HintCollection hintCollection) : base(hintCollection) { }

        #endregion

        #region Implements of BaseHintProcessor class

        public override bool ProcessHint(IHint hint)
        {
            IndexHint indexHint = hint as IndexHint;
            if (indexHint != null && indexHint.HintType == HintType.Index)
            {
                StringBuilder text = new StringBuilder(GenerateObjectName(indexHint));

                // Without an index object only the name is inserted; ConvertStringToKeywordCase
                // adjusts the case of the ON keyword.
                SqlIndex sqlIndex = indexHint.Index;
                if (sqlIndex != null)
                {
                    text.Append(ConvertStringToKeywordCase(" ON "));
                    text.Append(sqlIndex.Parent.QualifiedName);
                }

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
