/*
 * Holds one list's layout settings: whether it is formatted, where it starts, how its first item
 * is indented, whether items go on separate lines, and where commas sit. Instances are
 * XML-serialized, and ListFormattingOptionsList either stores each one it reads or copies it into
 * an existing entry through Initialize. ResetToDefault turns list formatting on and Clear turns it
 * off.
 */
using SelsaRen.Common.Formatting.Formatting.Enums;
using System;
using System.Xml.Serialization;

namespace SelsaRen.Common.Formatting.Formatting
{
    [Serializable]
    public class ListFormattingOptions
    {
        private bool m_doNotIndentComma;
        private ItemListIndentType m_firstItemIndentType;
        private int m_firstItemIndentSize;

        /// <summary>
        /// XmlSerializer needs this constructor. Because it applies defaults first, any setting
        /// missing from the XML keeps its default after deserialization.
        /// </summary>
        public ListFormattingOptions()
        {
            this.ResetToDefault();
        }

        public ListFormattingOptions(ListType listType)
        {
            this.ResetToDefault(listType);
        }

        public CommaPosition CommaPosition
        {
            get { return this.m_commaPosition; }
            set { this.m_commaPosition = value; }
        }
        private CommaPosition m_commaPosition;
        public bool DoNotIndentComma
        {
            get { return this.m_doNotIndentComma; }
            set { this.m_doNotIndentComma = value; }
        }
        public int FirstItemIndentSize
        {
            get { return this.m_firstItemIndentSize; }
            set { this.m_firstItemIndentSize = value; }
        }
        public ItemListIndentType FirstItemIndentType
        {
            get { return this.m_firstItemIndentType; }
            set { this.m_firstItemIndentType = value; }
        }
        public bool FormatList
        {
            get { return this.m_formatList; }
            set { this.m_formatList = value; }
        }
        private bool m_formatList;
        private ListType m_listType;
        /// <summary>
        /// Serialized as an attribute named type rather than as a child element. It is also the key
        /// ListFormattingOptionsList files this entry under.
        /// </summary>
        [XmlAttribute("type")]
        public ListType ListType
        {
            get { return this.m_listType; }
            set { this.m_listType = value; }
        }
        public bool PlaceEachItemOnSeparateLine
        {
            get { return this.m_placeEachItemOnSeparateLine; }
            set { this.m_placeEachItemOnSeparateLine = value; }
        }
        public bool PlaceListOnNewLine
        {
            get { return this.m_placeListOnNewLine; }
            set { this.m_placeListOnNewLine = value; }
        }
        private bool m_placeEachItemOnSeparateLine;
        private bool m_placeListOnNewLine;
        /// <summary>
        /// Turns everything off: no list formatting, a fixed first-item indent of 0, and commas
        /// after items. ListType keeps its current value.
        /// </summary>
        public void Clear(ListType listType)
        {
            this.m_formatList = false;
            this.m_placeListOnNewLine = false;
            this.m_firstItemIndentType = ItemListIndentType.Fixed;
            this.m_firstItemIndentSize = 0;
            this.m_placeEachItemOnSeparateLine = false;
            this.m_commaPosition = CommaPosition.AfterItem;
            this.m_doNotIndentComma = false;
        }

        /// <summary>
        /// Resets options to default values
        /// </summary>
        public void ResetToDefault()
        {
            // With no type given, the defaults are those for ListType.Columns, for example a
            // first-item indent of 3 aligned with the keyword.
            this.ResetToDefault(ListType.Columns);
        }

        public void ResetToDefault(ListType listType)
        {
            this.ListType = listType;
            this.FormatList = true;
            this.PlaceListOnNewLine = false;
            this.FirstItemIndentType = ItemListIndentType.AlignWithKeyword;
            this.FirstItemIndentSize = 3;
            this.PlaceEachItemOnSeparateLine = true;
            this.CommaPosition = CommaPosition.AfterItem;
            this.DoNotIndentComma = false;
        }

        /// <summary>
        /// Copies every setting from options but takes the type from listType, so an entry can be
        /// refreshed in place without changing its key. options must not be null.
        /// </summary>
        internal void Initialize(ListFormattingOptions options, ListType listType)
        {
            this.m_listType = listType;
            this.m_formatList = options.m_formatList;
            this.m_placeListOnNewLine = options.m_placeListOnNewLine;
            this.m_firstItemIndentType = options.m_firstItemIndentType;
            this.m_firstItemIndentSize = options.m_firstItemIndentSize;
            this.m_placeEachItemOnSeparateLine = options.m_placeEachItemOnSeparateLine;
            this.m_commaPosition = options.m_commaPosition;
            this.m_doNotIndentComma = options.m_doNotIndentComma;
        }
    }
}
