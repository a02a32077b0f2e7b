/*
 * Wraps a 2010 textbox element. Flag and text settings come from child elements each time they are
 * read, while the paragraphs, toggle image and user sort are built once, through Lazy fields, on
 * first read. Value is assembled on every read by joining the text runs of all paragraphs, not
 * taken from one element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2010;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItems.Base;
using ToggleImageType = SSRSLoader.CatalogItemDefinitions.Report.Details.v2010.ToggleImageType;
using IItem = SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base.IItem;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
	public class Textbox2010 : Base.Item2010Base, ITextbox
	{
		#region Fields

		private readonly Lazy<IEnumerable<ParagraphType>> m_paragraphs;
		private readonly Lazy<Details.v2010.ToggleImageType> m_toggleImage;
		private readonly Lazy<Details.v2010.UserSortType> m_userSort;

		#endregion

		#region Constructors

		public Textbox2010(Context context, ICatalogItem host, XElement definition, IItem parent)
			: base(context, host, definition, parent)
		{
			m_toggleImage = new Lazy<Details.v2010.ToggleImageType>(GetToggleImage);
			m_userSort = new Lazy<Details.v2010.UserSortType>(GetUserSort);
			// Only delegates are stored, so no paragraph XML is read until Paragraphs or Value is
			// first used; GetParagraphs then runs once and its result is cached.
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

		public Details.v2010.ToggleImageType ToggleImage => m_toggleImage.Value;

		public Details.v2010.UserSortType UserSort => m_userSort.Value;

		/// <summary>
		/// Runs are flattened across paragraphs in the order Paragraphs and TextRuns yield them,
		/// then joined with semicolons. Paragraphs holding X, Y and then Z give X;Y;Z. Paragraphs
		/// with no runs add no separator, a null run value joins as an empty string, and with no
		/// paragraphs the result is an empty string.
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
			// ElementSafe looks up the ToggleImage child, and its result is passed as is to the
			// ToggleImageType constructor; GetUserSort does the same for UserSort.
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
