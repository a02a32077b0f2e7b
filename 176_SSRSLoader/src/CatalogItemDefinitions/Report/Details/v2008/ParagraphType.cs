/*
 * Exposes a paragraph element of a report definition. Indents, spacing and list style are read as
 * raw strings, while ListLevel is parsed to an int. The nested Style and the TextRun list are
 * built on first read through Lazy fields and then reused. Each TextRunType created for a TextRun
 * item shares this paragraph's Context and Host.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class ParagraphType : XmlDefinitionBase
    {
        #region Constructors

        public ParagraphType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new System.Lazy<StyleType>(GetStyle);
            m_textRuns = new System.Lazy<IEnumerable<TextRunType>>(GetTextRuns);
        }

        #endregion

        #region Properties

        public string HangingIndent
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "HangingIndent");
            }
        }

        public string LeftIndent
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "LeftIndent");
            }
        }

        public int ListLevel
        {
            get
            {
                // This is the only typed property in the class, and it is parsed again on every
                // read. ElementValueSafe receives int.Parse as the converter and 0 as its last
                // argument. int.Parse accepts integer text such as "2", while text like "1.5"
                // makes it throw FormatException.
                return
                    Definition.ElementValueSafe
                        (DefinitionNamespace + "ListLevel", int.Parse, 0);
            }
        }

        public string ListStyle
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ListStyle");
            }
        }

        public string RightIndent
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "RightIndent");
            }
        }

        public string SpaceAfter
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "SpaceAfter");
            }
        }

        public string SpaceBefore
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "SpaceBefore");
            }
        }

        public StyleType Style
        {
            get
            {
                return m_style.Value;
            }
        }

        public IEnumerable<TextRunType> TextRuns
        {
            get
            {
                // The first read runs GetTextRuns, and later reads return the same cached
                // sequence.
                return m_textRuns.Value;
            }
        }

        #endregion
        #region Methods

        private StyleType GetStyle()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, element);
        }

        private IEnumerable<TextRunType> GetTextRuns()
        {
            // TextRuns is the container and TextRun the item name. Each matched element becomes a
            // TextRunType tied to this paragraph's Context and Host.
            return Definition.ElementModelsSafe(DefinitionNamespace + "TextRuns",
                                                DefinitionNamespace + "TextRun",
                                                x => new TextRunType(Context, Host, x));
        }

        #endregion
        #region Variables

        /// <summary>
        /// Style and TextRuns are the only cached children; every other property goes back to the
        /// XML on each read.
        /// </summary>
        private readonly System.Lazy<StyleType> m_style;
        private readonly System.Lazy<IEnumerable<TextRunType>> m_textRuns;

        #endregion
    }
}
