/*
 * Wraps a 2008 textbox element. Flag and text settings are re-read from child elements on each
 * access, while the paragraphs, toggle image and user sort are built once, through Lazy fields, on
 * first read. Value is not read from a single element; it is rebuilt on every read from the text
 * runs of all paragraphs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2008;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItems.Base;
using ToggleImageType = SSRSLoader.CatalogItemDefinitions.Report.Details.v2008.ToggleImageType;
using IItem = SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base.IItem;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
	public class Textbox2008 : Base.Item2008Base, ITextbox
	{
		#region Fields

		private readonly Lazy<IEnumerable<ParagraphType>> m_paragraphs;
		private readonly Lazy<Details.v2008.ToggleImageType> m_toggleImage;
		private readonly Lazy<Details.v2008.UserSortType> m_userSort;

		#endregion

		#region Constructors

		public Textbox2008(Context context, ICatalogItem host, XElement definition, IItem parent)
			: base(context, host, definition, parent)
		{
			m_toggleImage = new Lazy<Details.v2008.ToggleImageType>(GetToggleImage);
			m_userSort = new Lazy<Details.v2008.UserSortType>(GetUserSort);
			// GetParagraphs runs only on the first read of Paragraphs, including the read made
			// inside Value, and the same sequence object is reused afterwards.
			m_paragraphs = new Lazy<IEnumerable<ParagraphType>>(GetParagraphs);
		}

		#endregion

		#region Properties

		public bool CanGrow => Definition.ElementValueSafe(DefinitionNamespace + "CanGrow", bool.Parse);

		public bool CanShrink => Definition.ElementValueSafe(DefinitionNamespace + "CanShrink", bool.Parse);

		public string DataElementStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementStyle");

		public string HideDuplicates => Definition.ElementValueRawSafe(DefinitionNamespace + "HideDuplicates");

		public bool KeepTogether => Definition.ElementValueSafe(DefinitionNamespace + "KeepTogether", bool.Parse);

		public IEnumerable<ParagraphType> Paragraphs => m_paragraphs.Value;

		public Details.v2008.ToggleImageType ToggleImage => m_toggleImage.Value;

		public Details.v2008.UserSortType UserSort => m_userSort.Value;

		/// <summary>
		/// Text runs of every paragraph are flattened in the order Paragraphs and TextRuns yield
		/// them, then joined with semicolons. For runs A and B in one paragraph and C in the next,
		/// the result is A;B;C. A paragraph without runs adds nothing, a null run value joins as an
		/// empty string, and no paragraphs gives an empty string.
		/// </summary>
		public string Value => string.Join(";", Paragraphs.SelectMany(p => p.TextRuns).Select(tr => tr.Value));

		#endregion

		#region Methods

		private IEnumerable<ParagraphType> GetParagraphs()
		{
			return Definition.ElementModelsSafe(DefinitionNamespace + "Paragraphs", DefinitionNamespace + "Paragraph", x => new ParagraphType(Context, Host, x));
		}

		private ToggleImageType GetToggleImage()
		{
			// Unlike the 2005 textbox, this uses ElementSafe, and whatever it returns is passed
			// unchanged to the ToggleImageType constructor.
			var definitionElement = Definition.ElementSafe(DefinitionNamespace + "ToggleImage");

			return new ToggleImageType(Context, Host, definitionElement);
		}

		private UserSortType GetUserSort()
		{
			var definitionElement = Definition.ElementSafe(DefinitionNamespace + "UserSort");

			return new UserSortType(Context, Host, definitionElement);
		}

		#endregion
	}
}
