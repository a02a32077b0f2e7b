/*
 * Inserts an index name, then ' ON ' in keyword case and the qualified name of the index's parent
 * table when the index object is present. ProcessHint returns true only for index hints it
 * handled. Checking and unchecking are not supported.
 */
using System;
using System.Text;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    internal class DropIndexProcessor : BaseHintProcessor
    {
        public DropIndexProcessor(HintCollection hintCollection)
            : base(hintCollection)
        { }

        public override bool CheckHint(IHint hint)
        {
            return false;
        }

        public override bool ProcessHint(IHint hint)
        {
            IndexHint indexHint = hint as IndexHint;

            // Any other hint returns false without deleting the typed partial name.
            if (indexHint != null && indexHint.HintType == HintType.Index)
            {
                StringBuilder textForInsert = new StringBuilder(GenerateObjectName(indexHint));

                SqlIndex index = indexHint.Index;
                if (index != null)
                {
                    textForInsert.Append(ConvertStringToKeywordCase(" ON "));
                    textForInsert.Append(index.Parent.QualifiedName);
                }

                // The partial name is deleted only after the text is built, just before the insert
                // at the hint location.
                DeletePartialName();

                HintCollection.InsertTextRange(HintCollection.HintLocation, textForInsert.ToString());
                return true;
            }

            return false;
        }

        public override bool UnCheckHint(IHint hint)
        {
            return false;
        }
    }
}
