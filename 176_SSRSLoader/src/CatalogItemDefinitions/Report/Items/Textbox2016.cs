/*
 * Models a text box from the 2016 schema. Flags and raw strings are read from its XML on each
 * access, while paragraphs, toggle image and user sort are built once on first read. Its Value
 * flattens the text into one string by joining the value of every text run in every paragraph.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
    using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
    using SSRSLoader.Interfaces.CatalogItems.Base;
    using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
    using SSRSLoader.Extensions;

    public class Textbox2016 : Item2016Base, ITextbox
    {
        private readonly System.Lazy<IEnumerable<Details.v2016.ParagraphType>> m_paragraphs;

        private readonly System.Lazy<Details.v2016.ToggleImageType> m_toggleImage;

        private readonly System.Lazy<Details.v2016.UserSortType> m_userSort;

        public Textbox2016(Context context, ICatalogItem host, XElement definition, IItem parent) : base(context, host, definition, parent)
        {
            m_toggleImage = new System.Lazy<Details.v2016.ToggleImageType>(GetToggleImage);
            m_userSort = new System.Lazy<Details.v2016.UserSortType>(GetUserSort);
            m_paragraphs = new System.Lazy<IEnumerable<Details.v2016.ParagraphType>>(GetParagraphs);
        }

        /// <summary>
        /// bool.Parse accepts true or false in any letter case, and false is passed as the
        /// fallback.
        /// </summary>
        public bool CanGrow => Definition.ElementValueSafe(DefinitionNamespace + "CanGrow", bool.Parse, false);

        public bool CanShrink => Definition.ElementValueSafe(DefinitionNamespace + "CanShrink", bool.Parse, false);

        public string DataElementStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementStyle", null);

        public string HideDuplicates => Definition.ElementValueRawSafe(DefinitionNamespace + "HideDuplicates", null);

        public bool KeepTogether => Definition.ElementValueSafe(DefinitionNamespace + "KeepTogether", bool.Parse, false);

        public IEnumerable<Details.v2016.ParagraphType> Paragraphs => m_paragraphs.Value;

        public Details.v2016.ToggleImageType ToggleImage => m_toggleImage.Value;

        public Details.v2016.UserSortType UserSort => m_userSort.Value;

        public string Value
        {
            get
            {
                // Text runs are joined in document order across paragraph boundaries with a
                // semicolon, and nothing marks where one paragraph ends. For paragraphs holding
                // runs A and B, then C, the result is A;B;C, and having no paragraphs gives an
                // empty string. The string is rebuilt on each read, but the paragraph models it
                // uses are cached.
                var values = Paragraphs.SelectMany(p => p.TextRuns).Select(tr => tr.Value);

                return string.Join(";", values);
            }
        }

        private IEnumerable<Details.v2016.ParagraphType> GetParagraphs()
        {
            return Definition.ElementModelsSafe<Details.v2016.ParagraphType>(
                DefinitionNamespace + "Paragraphs",
                DefinitionNamespace + "Paragraph",
                x => new Details.v2016.ParagraphType(Context, Host, x));
        }

        private Details.v2016.ToggleImageType GetToggleImage()
        {
            // XElement.Element returns null when ToggleImage is absent, and the model is still
            // constructed with that null. GetUserSort follows the same pattern.
            var definition = Definition.Element(DefinitionNamespace + "ToggleImage");

            return new Details.v2016.ToggleImageType(Context, Host, definition);
        }

        private Details.v2016.UserSortType GetUserSort()
        {
            var definition = Definition.Element(DefinitionNamespace + "UserSort");

            return new Details.v2016.UserSortType(Context, Host, definition);
        }
    }
}
