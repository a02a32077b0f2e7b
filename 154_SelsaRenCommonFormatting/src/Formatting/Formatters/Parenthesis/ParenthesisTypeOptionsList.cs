/*
 * Keeps one ParenthesisTypeOptions per parenthesis type and reads and writes them as a sequence of
 * child elements through IXmlSerializable. Reading merges into entries already present instead of
 * replacing them, so objects handed out earlier see the new values. Get returns null for a missing
 * type, and UpdateOptions relies on that to decide between copying into an entry and adding one.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis
{
    [Serializable]
    public class ParenthesisTypeOptionsList : Dictionary<Enums.ParenthesisTypes, ParenthesisTypeOptions>, IXmlSerializable
    {
        internal ParenthesisTypeOptionsList()
        {
        }

        /// <summary>
        /// Builds a new list on each call containing every enum value except SqlType, in the order
        /// Enum.GetValues returns them.
        /// </summary>
        public static List<Enums.ParenthesisTypes> AllowedParenthesisTypes
        {
            get
            {
                List<Enums.ParenthesisTypes> types = new List<Enums.ParenthesisTypes>();
                foreach (Enums.ParenthesisTypes type in Enum.GetValues(typeof(Enums.ParenthesisTypes)))
                {
                    if (type != Enums.ParenthesisTypes.SqlType)
                    {
                        types.Add(type);
                    }
                }
                return types;
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            try
            {
                // Create an XmlSerializer for type ParenthesisTypeOptions.
                XmlSerializer serializer = new XmlSerializer(typeof(ParenthesisTypeOptions));

                // Check if the element is empty
                if (reader.IsEmptyElement)
                {
                    // A self-closing element holds no entries; it is consumed so the outer reader
                    // moves past it.
                    reader.Read();
                    return;
                }

                reader.Read();

                // Reads one serialized entry per child element until the closing tag;
                // MoveToContent skips whitespace between entries.
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    ParenthesisTypeOptions ptoption = (ParenthesisTypeOptions)serializer.Deserialize(reader);
                    // An existing entry is updated in place and its object is kept; a new type is
                    // added with the deserialized object itself.
                    if (ContainsKey(ptoption.ParenthesisType))
                    {
                        this[ptoption.ParenthesisType].Initialize(ptoption, ptoption.ParenthesisType);
                    }
                    else
                    {
                        this.Add(ptoption.ParenthesisType, ptoption);
                    }
                    reader.MoveToContent();
                }

                reader.ReadEndElement();
            }
            catch (Exception ex)
            {
                SelsaRen.Common.Formatting.FormattingLogger.Instance.Exception(ex);
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Create an XmlSerializer for type ParenthesisTypeOptions.
            XmlSerializer serializer = new XmlSerializer(typeof(ParenthesisTypeOptions));
            foreach (Enums.ParenthesisTypes type in this.Keys)
            {
                ParenthesisTypeOptions option = this[type];
                serializer.Serialize(writer, option);
            }
        }

        /// <summary>
        /// The TryGetValue out parameter replaces the preset instance, so a missing type returns
        /// null after logging an error.
        /// </summary>
        public ParenthesisTypeOptions Get(Enums.ParenthesisTypes parenthesisType)
        {
            ParenthesisTypeOptions option = new ParenthesisTypeOptions(parenthesisType);
            if (!this.TryGetValue(parenthesisType, out option))
            {
                SelsaRen.Common.Formatting.FormattingLogger.Instance.Error("Options for parenthesis type \"{0}\" not found", parenthesisType.ToString());
            }
            return option;
        }

        /// <summary>
        /// Copies the values into the stored entry when one exists; otherwise the caller's object
        /// itself is stored, and Get has already logged an error for the missing type.
        /// </summary>
        public void UpdateOptions(Enums.ParenthesisTypes parenthesisType,
            ParenthesisTypeOptions parenthesisOptions)
        {
            ParenthesisTypeOptions option = Get(parenthesisType);
            if (option != null)
            {
                option.Initialize(parenthesisOptions, parenthesisType);
            }
            else
            {
                this.Add(parenthesisType, parenthesisOptions);
            }
        }

        internal void ClearOptions()
        {
            this.Clear();
        }
    }
}
