using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Definitions.v2010;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
	/// <summary>
	/// Represents the type that contains information about a paragraph element in a <see cref="TextboxType"/> for a <see cref="ListType"/>
	/// </summary>
	/// <seealso cref="CatalogItemDefinitions.Base.XmlDefinitionBase" />
	public class ParagraphType : CatalogItemDefinitions.Base.XmlDefinitionBase
	{
		/// <summary>
		/// Style and text runs are deferred and cached; the indent and spacing properties read the
		/// XML again on every access.
		/// </summary>
		private readonly Lazy<StyleType> m_style;
		private readonly Lazy<IEnumerable<TextRunType>> m_textRuns;

		/// <summary>
		/// Initializes a new instance of the <see cref="ParagraphType"/> class.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="host">The host.</param>
		/// <param name="definition">The definition.</param>
		public ParagraphType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
			// Construction only registers the two factories; neither Style nor TextRuns reads XML
			// until first accessed.
			m_style = new Lazy<StyleType>(GetStyle);
			m_textRuns = new Lazy<IEnumerable<TextRunType>>(GetTextRuns);
		}

		/// <summary>
		/// Gets the hanging indent.
		/// </summary>
		public string HangingIndent => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.HangingIndent);

		/// <summary>
		/// Gets the left indent.
		/// </summary>
		public string LeftIndent => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.LeftIndent);

		/// <summary>
		/// Gets the list level.
		/// </summary>
		public int ListLevel => Definition.ElementValueSafe(DefinitionNamespace + KnownNodeNames.ListLevel, int.Parse);

		/// <summary>
		/// Gets the list style.
		/// </summary>
		public string ListStyle => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.ListStyle);

		/// <summary>
		/// Gets the right indent.
		/// </summary>
		public string RightIndent => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.RightIndent);

		/// <summary>
		/// Gets the space after.
		/// </summary>
		public string SpaceAfter => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.SpaceAfter);

		/// <summary>
		/// Gets the space before.
		/// </summary>
		public string SpaceBefore => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.SpaceBefore);

		/// <summary>
		/// Gets the style.
		/// </summary>
		public StyleType Style => m_style.Value;

		/// <summary>
		/// Gets the text runs.
		/// </summary>
		public IEnumerable<TextRunType> TextRuns => m_textRuns.Value;

		/// <summary>
		/// Runs once per instance through m_style; the result is cached for the life of this
		/// paragraph.
		/// </summary>
		private StyleType GetStyle()
		{
			var node = Definition.ElementSafe(DefinitionNamespace + KnownNodeNames.Style);
			return new StyleType(Context, Host, node);
		}

		/// <summary>
		/// Each TextRun child under the TextRuns container is wrapped with this paragraph's context
		/// and host, and the resulting sequence is cached through m_textRuns.
		/// </summary>
		private IEnumerable<TextRunType> GetTextRuns() => Definition.ElementModelsSafe(DefinitionNamespace + KnownNodeNames.TextRuns, DefinitionNamespace + KnownNodeNames.TextRun, x => new TextRunType(Context, Host, x));
	}
}
