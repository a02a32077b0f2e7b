/*
 * Wraps a 2005 textbox element, reading its flags and text settings from child elements on every
 * property access. The toggle image and user sort parts are built once, on first read, through
 * Lazy fields. Value here is the raw text of the Value element, not text assembled from
 * paragraphs.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2005;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItems.Base;
using ToggleImageType = SSRSLoader.CatalogItemDefinitions.Report.Details.v2005.ToggleImageType;
using IItem = SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base.IItem;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
	public class Textbox2005 : Base.Item2005Base, ITextbox
	{
		#region Fields

		private readonly Lazy<Details.v2005.ToggleImageType> m_toggleImage;
		private readonly Lazy<UserSortType> m_userSort;

		#endregion

		#region Constructors

		public Textbox2005(Context context, ICatalogItem host, XElement definition, IItem parent)
			: base(context, host, definition, parent)
		{
			// The Get methods run only when ToggleImage or UserSort is first read, and their
			// result is reused after that.
			m_toggleImage = new Lazy<Details.v2005.ToggleImageType>(GetToggleImage);
			m_userSort = new Lazy<UserSortType>(GetUserSort);
		}

		#endregion

		#region Properties

		public bool CanGrow => Definition.ElementValueSafe(DefinitionNamespace + "CanGrow", bool.Parse);

		public bool CanShrink => Definition.ElementValueSafe(DefinitionNamespace + "CanShrink", bool.Parse);

		public string DataElementStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementStyle");

		/// <summary>
		/// HideDuplicates is returned as raw text, not parsed as a flag like CanGrow and CanShrink.
		/// </summary>
		public string HideDuplicates => Definition.ElementValueRawSafe(DefinitionNamespace + "HideDuplicates");

		public string LinkToChild => Definition.ElementValueRawSafe(DefinitionNamespace + "LinkToChild");

		public Details.v2005.ToggleImageType ToggleImage => m_toggleImage.Value;

		public Details.v2005.UserSortType UserSort => m_userSort.Value;

		public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");

		#endregion

		#region Methods

		private ToggleImageType GetToggleImage()
		{
			// Element yields null when no ToggleImage child exists, and that null goes straight to
			// the ToggleImageType constructor; GetUserSort does the same for a missing UserSort
			// child.
			var definitionElement = Definition.Element(DefinitionNamespace + "ToggleImage");

			return new ToggleImageType(Context, Host, definitionElement);
		}

		private UserSortType GetUserSort()
		{
			var definitionElement = Definition.Element(DefinitionNamespace + "UserSort");

			return new UserSortType(Context, Host, definitionElement);
		}

		#endregion
	}
}
