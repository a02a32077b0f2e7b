using SelsaRen.Common.Formatting.Formatting.Enums;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis
{
    /// <summary>
    /// List of all supported parenthesis type options
    /// </summary>
    [Serializable]
    public class ParenthesisTypeOptionsList : Dictionary<ParenthesisTypes, ParenthesisTypeOptions>, IXmlSerializable
    {
        /// <summary>
        /// Options list keyed by parenthesis type, serialised as a flat sequence of
        /// ParenthesisTypeOptions elements.
        /// </summary>
        internal ParenthesisTypeOptionsList()
        { }

        /// <summary>
        /// Returns list of parenthesis types that are allowed through API
        /// </summary>
        public static List<ParenthesisTypes> AllowedParenthesisTypes
        {
            get
            {
                List<ParenthesisTypes> result = new List<ParenthesisTypes>();
                // SqlType is left out of the types exposed through the API; every other enum
                // value, including Nothing, is returned.
                foreach (var enumValue in Enum.GetValues(typeof(ParenthesisTypes)))
                {
                    if (((ParenthesisTypes)enumValue) != ParenthesisTypes.SqlType)
                    {
                        result.Add((ParenthesisTypes)enumValue);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Update formatting options to the options of parenthesis type
        /// </summary>
        /// <param name="parenthesisType">Type of parenthesis</param>
        /// <param name="parenthesisOptions">Parenthesis options</param>
        public void UpdateOptions(ParenthesisTypes parenthesisType, ParenthesisTypeOptions parenthesisOptions)
        {
            // An existing entry is updated in place, so callers holding that instance see the
            // change; the passed object is only stored when the type is new.
            var parenOption = Get(parenthesisType);
            if (parenOption != null)
            {
                parenOption.Initialize(parenthesisOptions, parenthesisType);
            }
            else
            {
                this.Add(parenthesisType, parenthesisOptions);
            }
        }

        /// <summary>
        /// Gets formatting options by type of parenthesis
        /// </summary>
        /// <param name="parenthesisType">Type of parenthesis</param>
        /// <returns></returns>
        public ParenthesisTypeOptions Get(ParenthesisTypes parenthesisType)
        {
            // TryGetValue overwrites this default with null when the key is missing, so the result
            // is null, not a default instance, and callers must check it.
            ParenthesisTypeOptions value = new ParenthesisTypeOptions(parenthesisType);
            if (!TryGetValue(parenthesisType, out value))
            {
                FormattingLogger.Instance.Error("Options for parenthesis type \"{0}\" not found", parenthesisType.ToString());
            }
            return value;
        }

        /// <summary>
        /// Clears parenthesis options
        /// </summary>
        internal void ClearOptions()
        {
            this.Clear();
        }

        /// <summary>
        /// Returns xml schema
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Method reads Xml and loads nodes to the list
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            try
            {
                var parenthesisTypesSerializer = new XmlSerializer(typeof(ParenthesisTypeOptions));
                // An empty element leaves the list unchanged; existing entries are not cleared.
                if (reader.IsEmptyElement)
                {
                    reader.Read();
                    return;
                }

                reader.Read();
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    // Each deserialize call consumes one child element and leaves the reader on
                    // the next node.
                    var item = (ParenthesisTypeOptions)parenthesisTypesSerializer.Deserialize(reader);

                    // Update options if options with the parenthesis type already exist to prevent exceptions
                    if (this.ContainsKey(item.ParenthesisType))
                    {
                        // Duplicate types in the XML, or types already present, are merged into
                        // the existing instance instead of calling Add, which would throw on a
                        // duplicate key.
                        this[item.ParenthesisType].Initialize(item, item.ParenthesisType);
                    }
                    else
                    {
                        this.Add(item.ParenthesisType, item);
                    }
                    // MoveToContent skips whitespace and comments so that the loop test sees the
                    // parent's end element.
                    reader.MoveToContent();
                }

                reader.ReadEndElement();
            }
            catch (Exception ex)
            {
                // Any read error is logged and swallowed, so a bad file leaves whatever entries
                // were loaded before the failure.
                FormattingLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Method writes formatting list to the Xml
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            var serializer = new XmlSerializer(typeof(ParenthesisTypeOptions));

            // Entries are written in dictionary order, and each element carries its type as the
            // "type" attribute so that ReadXml can key them again.
            foreach (ParenthesisTypes parenthesisType in this.Keys)
            {
                ParenthesisTypeOptions options = this[parenthesisType];
                serializer.Serialize(writer, options);
            }
        }
    }

    /// <summary>
    /// Formatter options for the parenthesis type
    /// </summary>
    [Serializable]
    public class ParenthesisTypeOptions
    {
        /// <summary>
        /// Settings for one parenthesis type. Clear and ResetToDefault differ: Clear turns every
        /// switch off, while the defaults enable formatting, the inside space and moving both
        /// parentheses to new lines.
        /// </summary>
        private ParenthesisTypes m_parenthesisType = ParenthesisTypes.Nothing;
        private bool m_formatParenthesisOnOff;
        private bool m_dontMoveToNewLineIfNoNewLinesInBetween;
        private bool m_dontFormatIfNested;
        private bool m_addSpaceInsideParenthesis;
        private bool m_addSpaceOutsideParenthesis;
        private bool m_openingParenthesisMoveToNewLineOnOff;
        private OpeningParenthesisIndentType m_openingParenthesisNewLineIndentType;
        private int m_openingParenthesisMoveToNewLineIndentSize;
        private bool m_closingParenthesisMoveToNewLineOnOff;
        private ClosingParenthesisIndentType m_closingParenthesisNewLineIndentType;
        private int m_closingParenthesisMoveToNewLineIndentSize;
        private bool m_codeWithinParenthesisMoveToNewLineOnOff;
        private CodeWithinParenthesisIndentType m_codeBetweenParenthesisNewLineIndentType;
        private int m_codeBetweenParenthesisMoveToNewLineIndentSize;

        /// <summary>
        /// Initialize object of ParenthesisOption
        /// </summary>
        public ParenthesisTypeOptions()
        {
            ResetToDefault();
        }

        /// <summary>
        /// Initialize object of ParenthesisOption
        /// </summary>
        public ParenthesisTypeOptions(ParenthesisTypes parenthesisType)
        {
            // The type is set before the reset; ResetToDefault does not touch the type, so it
            // survives.
            m_parenthesisType = parenthesisType;
            ResetToDefault();
        }

        /// <summary>
        /// Type of parenthesis
        /// </summary>
        [XmlAttribute("type")]
        public ParenthesisTypes ParenthesisType
        {
            get { return m_parenthesisType; }
            set
            {
                m_parenthesisType = value;
            }
        }

        /// <summary>
        /// Gets or sets value that indicate formatting parenthesis parenthesis type
        /// </summary>
        public bool FormatParenthesisOnOff
        {
            get { return m_formatParenthesisOnOff; }
            set { m_formatParenthesisOnOff = value; }
        }

        /// <summary>
        /// Gets or sets value that indicate space will be added between parenthesis and inner code
        /// </summary>
        public bool AddSpaceInsideParenthesis
        {
            get { return m_addSpaceInsideParenthesis; }
            set { m_addSpaceInsideParenthesis = value; }
        }

        /// <summary>
        /// Gets or sets value that indicate space will be added next to opening and closing parenthesis
        /// </summary>
        public bool AddSpaceOutsideParenthesis
        {
            get { return m_addSpaceOutsideParenthesis; }
            set { m_addSpaceOutsideParenthesis = value; }
        }

        /// <summary>
        /// Gets or sets value that indicate parenthesis should be moved to new line only if code between is already on a new line
        ///
        /// For example,
        /// SELECT * FROM (SELECT id, name FROM someTable)
        ///
        /// With this option enabled, selsaren formatting will return query same as input. If it is disabled formatting will returns following output
        /// SELECT *
        /// FROM
        /// 	(
        /// 		SELECT id, name
        /// 		FROM someTable
        /// 	)
        /// </summary>
        public bool DontMoveToNewLineIfNoNewLinesInBetween
        {
            get { return m_dontMoveToNewLineIfNoNewLinesInBetween; }
            set { m_dontMoveToNewLineIfNoNewLinesInBetween = value; }
        }

        /// <summary>
        /// Gets or sets value that indicate parentheses should not be formatted if code between is nested parenthesis
        ///
        /// For example,
        /// SELECT (SELECT id, name FROM someTable)
        ///
        /// This means that parenthesis is used inside another parenthesis inside sql query
        /// With this option enabled, selsaren formatting will return query same as input. If it is disabled formatting will returns following output
        /// SELECT
        /// 	(
        /// 		SELECT id, name
        /// 		FROM someTable
        /// 	)
        /// </summary>
        public bool DontFormatIfNested
        {
            get { return m_dontFormatIfNested; }
            set { m_dontFormatIfNested = value; }
        }

        /// <summary>
        /// Gets or sets value that indicate opening parenthesis should be moved to new line
        /// </summary>
        public bool OpeningParenthesisMoveToNewLineOnOff
        {
            get { return m_openingParenthesisMoveToNewLineOnOff; }
            set { m_openingParenthesisMoveToNewLineOnOff = value; }
        }

        /// <summary>
        /// Indent type of opening parenthesis if it is set to be moved to new line
        /// </summary>
        public OpeningParenthesisIndentType OpeningParenthesisNewLineIndentType
        {
            get { return m_openingParenthesisNewLineIndentType; }
            set { m_openingParenthesisNewLineIndentType = value; }
        }

        /// <summary>
        /// Number of spaces for opening parenthesis if it is set to be indent a certain number of spaces
        /// </summary>
        public int OpeningParenthesisMoveToNewLineIndentSize
        {
            get { return m_openingParenthesisMoveToNewLineIndentSize; }
            set { m_openingParenthesisMoveToNewLineIndentSize = value; }
        }

        /// <summary>
        /// Gets or sets value that indicate closing parenthesis should be moved to new line
        /// </summary>
        public bool ClosingParenthesisMoveToNewLineOnOff
        {
            get { return m_closingParenthesisMoveToNewLineOnOff; }
            set { m_closingParenthesisMoveToNewLineOnOff = value; }
        }

        /// <summary>
        /// Indent type of closing parenthesis if it is set to be moved to new line
        /// </summary>
        public ClosingParenthesisIndentType ClosingParenthesisNewLineIndentType
        {
            get { return m_closingParenthesisNewLineIndentType; }
            set { m_closingParenthesisNewLineIndentType = value; }
        }

        /// <summary>
        /// Number of spaces for closing parenthesis if it is set to be indent a certain number of spaces
        /// </summary>
        public int ClosingParenthesisMoveToNewLineIndentSize
        {
            get { return m_closingParenthesisMoveToNewLineIndentSize; }
            set { m_closingParenthesisMoveToNewLineIndentSize = value; }
        }

        /// <summary>
        /// Gets or sets value that indicate code between of parenthesis should be moved to new line
        /// </summary>
        public bool CodeBetweenParenthesisMoveToNewLineOnOff
        {
            get { return m_codeWithinParenthesisMoveToNewLineOnOff; }
            set { m_codeWithinParenthesisMoveToNewLineOnOff = value; }
        }

        /// <summary>
        /// Indent type of code between parenthesis if it is set to be moved to new line
        /// </summary>
        public CodeWithinParenthesisIndentType CodeBetweenParenthesisNewLineIndentType
        {
            get { return m_codeBetweenParenthesisNewLineIndentType; }
            set { m_codeBetweenParenthesisNewLineIndentType = value; }
        }

        /// <summary>
        /// Number of spaces for code between parenthesis if it is set to be indent a certain number of spaces
        /// </summary>
        public int CodeBetweenParenthesisMoveToNewLineIndentSize
        {
            get { return m_codeBetweenParenthesisMoveToNewLineIndentSize; }
            set { m_codeBetweenParenthesisMoveToNewLineIndentSize = value; }
        }

        /// <summary>
        /// Clear formatter options
        /// </summary>
        public void Clear()
        {
            this.FormatParenthesisOnOff = false;
            this.AddSpaceInsideParenthesis = false;
            this.AddSpaceOutsideParenthesis = false;
            this.DontMoveToNewLineIfNoNewLinesInBetween = false;
            this.DontFormatIfNested = false;
            this.OpeningParenthesisMoveToNewLineOnOff = false;
            this.ClosingParenthesisMoveToNewLineOnOff = false;
            this.CodeBetweenParenthesisMoveToNewLineOnOff = false;
            this.OpeningParenthesisNewLineIndentType = OpeningParenthesisIndentType.PlaceAtSamePosition;
            this.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.AlignWithOpeningParenthesis;
            this.CodeBetweenParenthesisNewLineIndentType = CodeWithinParenthesisIndentType.AlignWithKeyword;
            // Indent sizes stay at 3 even after clearing, so turning a switch back on uses a
            // usable size.
            this.OpeningParenthesisMoveToNewLineIndentSize = 3;
            this.ClosingParenthesisMoveToNewLineIndentSize = 3;
            this.CodeBetweenParenthesisMoveToNewLineIndentSize = 3;
        }


        /// <summary>
        /// Reset defult values
        /// </summary>
        public void ResetToDefault()
        {
            this.FormatParenthesisOnOff = true;
            this.AddSpaceInsideParenthesis = true;
            this.AddSpaceOutsideParenthesis = false;
            this.DontMoveToNewLineIfNoNewLinesInBetween = false;
            this.DontFormatIfNested = false;
            this.OpeningParenthesisMoveToNewLineOnOff = true;
            this.OpeningParenthesisNewLineIndentType = OpeningParenthesisIndentType.PlaceAtSamePosition;
            this.OpeningParenthesisMoveToNewLineIndentSize = 3;
            this.ClosingParenthesisMoveToNewLineOnOff = true;
            this.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.AlignWithOpeningParenthesis;
            this.ClosingParenthesisMoveToNewLineIndentSize = 3;
            this.CodeBetweenParenthesisMoveToNewLineOnOff = false;
            // The default code indent is PlaceAtSamePosition, but Clear sets AlignWithKeyword.
            this.CodeBetweenParenthesisNewLineIndentType = CodeWithinParenthesisIndentType.PlaceAtSamePosition;
            this.CodeBetweenParenthesisMoveToNewLineIndentSize = 3;
        }

        /// <summary>
        /// Initialize options with the another options instance
        /// </summary>
        /// <param name="parenthesisOption">Parenthesis options</param>
        /// <param name="parenthesisTypes">Type of parenthesis</param>
        public void Initialize(ParenthesisTypeOptions parenthesisOption, ParenthesisTypes parenthesisTypes)
        {
            // The type comes from the argument, not from the source object, so options can be
            // copied across types.
            this.ParenthesisType = parenthesisTypes;
            this.FormatParenthesisOnOff = parenthesisOption.FormatParenthesisOnOff;
            this.AddSpaceInsideParenthesis = parenthesisOption.AddSpaceInsideParenthesis;
            this.AddSpaceOutsideParenthesis = parenthesisOption.AddSpaceOutsideParenthesis;
            this.DontMoveToNewLineIfNoNewLinesInBetween = parenthesisOption.DontMoveToNewLineIfNoNewLinesInBetween;
            this.DontFormatIfNested = parenthesisOption.DontFormatIfNested;
            this.OpeningParenthesisMoveToNewLineOnOff = parenthesisOption.OpeningParenthesisMoveToNewLineOnOff;
            this.OpeningParenthesisNewLineIndentType = parenthesisOption.OpeningParenthesisNewLineIndentType;
            this.OpeningParenthesisMoveToNewLineIndentSize = parenthesisOption.OpeningParenthesisMoveToNewLineIndentSize;
            this.ClosingParenthesisMoveToNewLineOnOff = parenthesisOption.ClosingParenthesisMoveToNewLineOnOff;
            this.ClosingParenthesisNewLineIndentType = parenthesisOption.ClosingParenthesisNewLineIndentType;
            this.ClosingParenthesisMoveToNewLineIndentSize = parenthesisOption.ClosingParenthesisMoveToNewLineIndentSize;
            this.CodeBetweenParenthesisMoveToNewLineOnOff = parenthesisOption.CodeBetweenParenthesisMoveToNewLineOnOff;
            this.CodeBetweenParenthesisNewLineIndentType = parenthesisOption.CodeBetweenParenthesisNewLineIndentType;
            this.CodeBetweenParenthesisMoveToNewLineIndentSize = parenthesisOption.CodeBetweenParenthesisMoveToNewLineIndentSize;
        }
    }
}
