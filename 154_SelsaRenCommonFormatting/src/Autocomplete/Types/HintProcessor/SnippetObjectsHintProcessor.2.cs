using System;
using System.Globalization;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
	/// <summary>
	/// Passes the chosen object name, with an optional alias, to the snippet callback and not into
	/// the editor text.
	/// </summary>
	internal class SnippetObjectsHintProcessor : BaseHintProcessor, IHintProcessor
	{
		private readonly ProcessSnippetObjectHandler m_processSnippetObject;

		public SnippetObjectsHintProcessor(ProcessSnippetObjectHandler processSnippetObjectHandler, HintCollection hintCollection) : base(hintCollection)
		{
			m_processSnippetObject = processSnippetObjectHandler;
		}

		public ProcessHintResult ProcessHint(IHint hint, char typedCharacter)
		{
			if (m_processSnippetObject != null)
			{
				// The typed prefix is removed even before the name is built.
				DeletePartialName();

				string hintDisplayName = null;
				if (hint.HintType != HintType.Database && hint.HintType != HintType.Schema)
				{
					// The dbo and sys schemas are left out, so "dbo.Orders" becomes "Orders".
					// Databases and schemas pass null to the callback.
					hintDisplayName = string.IsNullOrEmpty(hint.Description) || hint.Description.Equals("dbo", StringComparison.Ordinal) || hint.Description.Equals("sys", StringComparison.Ordinal)
										? hint.DisplayName
										: string.Format(CultureInfo.InvariantCulture, "{0}.{1}", hint.Description, hint.DisplayName);
				}

				// An alias is added only when no object name is already being typed.
				if (HintCollection.Autocomplete.Options.UseAutomaticAliasing && HintCollection.CurrentObjectName == null)
				{
					var uniqueAlias = StringHelper.EscapeStringIfNeed(AliasesHelper.GetUniqueAlias(hint, HintCollection.Autocomplete.GlobalAliases, new string[0],
						HintCollection.Autocomplete.Options.UseAutomaticAliasing && HintCollection.Autocomplete.Options.UseFirstLettersAlias,
						HintCollection.Autocomplete.Options.UseAutomaticAliasing && HintCollection.Autocomplete.Options.UseUpperCaseAlias));

					hintDisplayName = string.Format("{0} {1}", hintDisplayName, uniqueAlias);
				}

				m_processSnippetObject(hintDisplayName);
			}

			// Reports Processed even without a callback, so no other handler receives the entry.
			return ProcessHintResult.Processed;
		}

		public override bool CheckHint(IHint hint)
		{
			// These are not supported here, and callers must not check entries through this
			// handler.
			throw new NotSupportedException();
		}

		public override bool UnCheckHint(IHint hint)
		{
			throw new NotSupportedException();
		}
	}
}
