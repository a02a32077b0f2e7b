namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
	/// <summary>
	/// Handler for column names after ALTER COLUMN. It inserts only the quoted column name, with no
	/// alias or qualifier.
	/// </summary>
	internal class AlterColumnProcessor : BaseHintProcessor
	{
		public AlterColumnProcessor(HintCollection hintCollection) : base(hintCollection)
		{
		}

		public override ProcessHintResult ProcessHint(IHint hint, char typedCharacter)
		{
			if (hint.HintType == HintType.Column)
			{
				string hintDisplayName = null;
				hintDisplayName = GetQuoteHintName(hint);
				// The typed prefix is removed first, so the name replaces it.
				DeletePartialName();
				HintCollection.InsertTextRange(HintCollection.HintLocation, hintDisplayName);
				return ProcessHintResult.Processed;
			}
			else
			{
				return ProcessHintResult.NotProcessed;
			}
		}

		public override bool CheckHint(IHint hint)
		{
			// Checking entries has no meaning in this context, so it always refuses.
			return false;
		}

		public override bool UnCheckHint(IHint hint)
		{
			return false;
		}
	}
}
