/*
 * Carries the inputs ColumnPickerHelper needs to build its AliasHintDataSource: metadata source,
 * parser context, location, tab key and an optional trigger statement.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns
{
	internal class ColumnPickerHelperData
	{
		public ColumnPickerHelperData(
			IMetadataHintDataSource metadataScriptingHintDataSource,
			ParserContext contextType,
			Location location,
			object tabKey,
			CreateAlterTriggerStatement createAlterTriggerStatement)
		{
			MetadataScriptingHintDataSource = metadataScriptingHintDataSource;
			TabKey = tabKey;
			Location = location;
			ContextType = contextType;
			CreateAlterTriggerStatement = createAlterTriggerStatement;
		}

		/// <summary>
		/// Leaves the trigger statement null, so the helper adds no trigger aliases.
		/// </summary>
		internal ColumnPickerHelperData(
			IMetadataHintDataSource metadataScriptingHintDataSource,
			ParserContext contextType,
			Location location,
			object tabKey) : this(
				metadataScriptingHintDataSource,
				contextType,
				location,
				tabKey,
				null)
		{
		}

		internal ParserContext ContextType { get; }

		internal CreateAlterTriggerStatement CreateAlterTriggerStatement { get; }

		internal Location Location { get; }

		internal IMetadataHintDataSource MetadataScriptingHintDataSource { get; }

		/// <summary>
		/// The only settable member; ColumnPickerHelper reads it once, in its constructor.
		/// </summary>
		internal bool ShowColumnAstericks { get; set; }

		internal object TabKey { get; }
	}
}
