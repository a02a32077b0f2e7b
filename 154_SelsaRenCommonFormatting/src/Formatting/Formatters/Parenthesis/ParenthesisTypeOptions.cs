/*
 * Holds the layout settings for one parenthesis type: spacing, whether the opening, closing and
 * inner code move to new lines, and their indent kinds and sizes. Both constructors apply
 * ResetToDefault, so an instance created by XmlSerializer starts from defaults and only elements
 * present in the XML override them. ParenthesisType is written as the "type" attribute, which
 * ParenthesisTypeOptionsList uses as the dictionary key when reading. Clear, ResetToDefault and
 * Initialize rewrite every setting but none changes ParenthesisType by itself; only Initialize
 * sets it, from its argument.
 */
using System;
using System.Xml.Serialization;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis
{
    [Serializable]
    public class ParenthesisTypeOptions
    {
        public ParenthesisTypeOptions()
        {
            ResetToDefault();
        }

        /// <summary>
        /// The type is stored before the reset; ResetToDefault leaves ParenthesisType untouched, so
        /// the value survives.
        /// </summary>
        public ParenthesisTypeOptions(
                Enums.ParenthesisTypes parenthesisType)
        {
            m_parenthesisType = parenthesisType;
            ResetToDefault();
        }

        public bool AddSpaceInsideParenthesis
        {
            get { return m_addSpaceInsideParenthesis; }
            set { m_addSpaceInsideParenthesis = value; }
        }

        public bool AddSpaceOutsideParenthesis
        {
            get { return m_addSpaceOutsideParenthesis; }
            set { m_addSpaceOutsideParenthesis = value; }
        }

        public int ClosingParenthesisMoveToNewLineIndentSize
        {
            get { return m_closingParenthesisMoveToNewLineIndentSize; }
            set { m_closingParenthesisMoveToNewLineIndentSize = value; }
        }

        public bool ClosingParenthesisMoveToNewLineOnOff
        {
            get { return m_closingParenthesisMoveToNewLineOnOff; }
            set { m_closingParenthesisMoveToNewLineOnOff = value; }
        }

        public Enums.ClosingParenthesisIndentType ClosingParenthesisNewLineIndentType
        {
            get { return m_closingParenthesisNewLineIndentType; }
            set { m_closingParenthesisNewLineIndentType = value; }
        }

        public int CodeBetweenParenthesisMoveToNewLineIndentSize
        {
            get { return m_codeBetweenParenthesisMoveToNewLineIndentSize; }
            set { m_codeBetweenParenthesisMoveToNewLineIndentSize = value; }
        }

        public bool CodeBetweenParenthesisMoveToNewLineOnOff
        {
            get { return m_codeWithinParenthesisMoveToNewLineOnOff; }
            set { m_codeWithinParenthesisMoveToNewLineOnOff = value; }
        }

        public Enums.CodeWithinParenthesisIndentType CodeBetweenParenthesisNewLineIndentType
        {
            get { return m_codeBetweenParenthesisNewLineIndentType; }
            set { m_codeBetweenParenthesisNewLineIndentType = value; }
        }

        public bool DontFormatIfNested
        {
            get { return m_dontFormatIfNested; }
            set { m_dontFormatIfNested = value; }
        }

        public bool DontMoveToNewLineIfNoNewLinesInBetween
        {
            get { return m_dontMoveToNewLineIfNoNewLinesInBetween; }
            set { m_dontMoveToNewLineIfNoNewLinesInBetween = value; }
        }

        public bool FormatParenthesisOnOff
        {
            get { return m_formatParenthesisOnOff; }
            set { m_formatParenthesisOnOff = value; }
        }

        public int OpeningParenthesisMoveToNewLineIndentSize
        {
            get { return m_openingParenthesisMoveToNewLineIndentSize; }
            set { m_openingParenthesisMoveToNewLineIndentSize = value; }
        }

        public bool OpeningParenthesisMoveToNewLineOnOff
        {
            get { return m_openingParenthesisMoveToNewLineOnOff; }
            set { m_openingParenthesisMoveToNewLineOnOff = value; }
        }

        public Enums.OpeningParenthesisIndentType OpeningParenthesisNewLineIndentType
        {
            get { return m_openingParenthesisNewLineIndentType; }
            set { m_openingParenthesisNewLineIndentType = value; }
        }

        /// <summary>
        /// Serialized as an XML attribute rather than an element; ReadXml in the list depends on it
        /// to pick the key for each entry.
        /// </summary>
        [XmlAttribute("type")]
        public Enums.ParenthesisTypes ParenthesisType
        {
            get { return m_parenthesisType; }
            set { m_parenthesisType = value; }
        }

        /// <summary>
        /// Switches every behaviour off, unlike ResetToDefault, and sets the inner code indent to
        /// AlignWithKeyword instead of PlaceAtSamePosition; all three indent sizes become 3.
        /// </summary>
        public void Clear()
        {
            FormatParenthesisOnOff = false;
            AddSpaceInsideParenthesis = false;
            AddSpaceOutsideParenthesis = false;
            DontMoveToNewLineIfNoNewLinesInBetween = false;
            DontFormatIfNested = false;
            OpeningParenthesisMoveToNewLineOnOff = false;
            ClosingParenthesisMoveToNewLineOnOff = false;
            CodeBetweenParenthesisMoveToNewLineOnOff = false;
            OpeningParenthesisNewLineIndentType = Enums.OpeningParenthesisIndentType.PlaceAtSamePosition;
            ClosingParenthesisNewLineIndentType = Enums.ClosingParenthesisIndentType.AlignWithOpeningParenthesis;
            CodeBetweenParenthesisNewLineIndentType = Enums.CodeWithinParenthesisIndentType.AlignWithKeyword;
            OpeningParenthesisMoveToNewLineIndentSize = 3;
            ClosingParenthesisMoveToNewLineIndentSize = 3;
            CodeBetweenParenthesisMoveToNewLineIndentSize = 3;
        }

        /// <summary>
        /// Copies all settings from parenthesisOption into this instance, but takes the type from
        /// the second argument, so a caller can copy one type's settings under another type.
        /// Updating in place keeps existing references to this object valid.
        /// </summary>
        public void Initialize(
                ParenthesisTypeOptions parenthesisOption, Enums.ParenthesisTypes parenthesisTypes)
        {
            ParenthesisType = parenthesisTypes;
            FormatParenthesisOnOff = parenthesisOption.FormatParenthesisOnOff;
            AddSpaceInsideParenthesis = parenthesisOption.AddSpaceInsideParenthesis;
            AddSpaceOutsideParenthesis = parenthesisOption.AddSpaceOutsideParenthesis;
            DontMoveToNewLineIfNoNewLinesInBetween = parenthesisOption.DontMoveToNewLineIfNoNewLinesInBetween;
            DontFormatIfNested = parenthesisOption.DontFormatIfNested;
            OpeningParenthesisMoveToNewLineOnOff = parenthesisOption.OpeningParenthesisMoveToNewLineOnOff;
            OpeningParenthesisNewLineIndentType = parenthesisOption.OpeningParenthesisNewLineIndentType;
            OpeningParenthesisMoveToNewLineIndentSize = parenthesisOption.OpeningParenthesisMoveToNewLineIndentSize;
            ClosingParenthesisMoveToNewLineOnOff = parenthesisOption.ClosingParenthesisMoveToNewLineOnOff;
            ClosingParenthesisNewLineIndentType = parenthesisOption.ClosingParenthesisNewLineIndentType;
            ClosingParenthesisMoveToNewLineIndentSize = parenthesisOption.ClosingParenthesisMoveToNewLineIndentSize;
            CodeBetweenParenthesisMoveToNewLineOnOff = parenthesisOption.CodeBetweenParenthesisMoveToNewLineOnOff;
            CodeBetweenParenthesisNewLineIndentType = parenthesisOption.CodeBetweenParenthesisNewLineIndentType;
            CodeBetweenParenthesisMoveToNewLineIndentSize = parenthesisOption.CodeBetweenParenthesisMoveToNewLineIndentSize;
        }

        /// <summary>
        /// Defaults: formatting on, a space inside but not outside, opening and closing parentheses
        /// moved to new lines, inner code kept in place, and indent size 3 for each.
        /// </summary>
        public void ResetToDefault()
        {
            FormatParenthesisOnOff = true;
            AddSpaceInsideParenthesis = true;
            AddSpaceOutsideParenthesis = false;
            DontMoveToNewLineIfNoNewLinesInBetween = false;
            DontFormatIfNested = false;
            OpeningParenthesisMoveToNewLineOnOff = true;
            OpeningParenthesisNewLineIndentType = Enums.OpeningParenthesisIndentType.PlaceAtSamePosition;
            OpeningParenthesisMoveToNewLineIndentSize = 3;
            ClosingParenthesisMoveToNewLineOnOff = true;
            ClosingParenthesisNewLineIndentType = Enums.ClosingParenthesisIndentType.AlignWithOpeningParenthesis;
            ClosingParenthesisMoveToNewLineIndentSize = 3;
            CodeBetweenParenthesisMoveToNewLineOnOff = false;
            CodeBetweenParenthesisNewLineIndentType = Enums.CodeWithinParenthesisIndentType.PlaceAtSamePosition;
            CodeBetweenParenthesisMoveToNewLineIndentSize = 3;
        }

        private bool m_addSpaceInsideParenthesis;
        private bool m_addSpaceOutsideParenthesis;
        private int m_closingParenthesisMoveToNewLineIndentSize;
        private bool m_closingParenthesisMoveToNewLineOnOff;
        private Enums.ClosingParenthesisIndentType m_closingParenthesisNewLineIndentType;
        private int m_codeBetweenParenthesisMoveToNewLineIndentSize;
        private Enums.CodeWithinParenthesisIndentType m_codeBetweenParenthesisNewLineIndentType;
        private bool m_codeWithinParenthesisMoveToNewLineOnOff;
        private bool m_dontFormatIfNested;
        private bool m_dontMoveToNewLineIfNoNewLinesInBetween;
        private bool m_formatParenthesisOnOff;
        private int m_openingParenthesisMoveToNewLineIndentSize;
        private bool m_openingParenthesisMoveToNewLineOnOff;
        private Enums.OpeningParenthesisIndentType m_openingParenthesisNewLineIndentType;
        /// <summary>
        /// Nothing is the type for instances built with the parameterless constructor, including
        /// those XmlSerializer creates before it reads the attribute.
        /// </summary>
        private Enums.ParenthesisTypes m_parenthesisType = Enums.ParenthesisTypes.Nothing;
    }
}
