using SelsaRen.Common.Formatting.Formatting.Enums;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SelsaRen.Common.Formatting.Formatting
{
    /// <summary>
    /// Dictionary keyed by list type; the XML holds one serialized ListFormattingOptions element
    /// per key.
    /// </summary>
    [Serializable]
    public class ListFormattingOptionsList : Dictionary<ListType, ListFormattingOptions>, IXmlSerializable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ListFormattingOptionsList"/> class
        /// </summary>
        internal ListFormattingOptionsList()
            : base()
        { }

        /// <summary>
        /// Gets the schema
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads xml
        /// </summary>
        /// <param name="reader"><see cref="XmlReader"/> instance</param>
        public void ReadXml(XmlReader reader)
        {
            // Any read failure is logged and swallowed, so the entries read before the error stay
            // and the rest keep their previous values.
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ListFormattingOptions));

                // An empty wrapper element has no children and no separate end tag, so it is only
                // read past.
                if (reader.IsEmptyElement)
                {
                    reader.Read();
                    return;
                }

                reader.Read();
                // Each Deserialize call consumes one child element; the loop stops at the
                // wrapper's end tag.
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    ListFormattingOptions listOptions = (ListFormattingOptions)serializer.Deserialize(reader);
                    // Existing entries are updated in place so that outside references to them see
                    // the loaded values.
                    if (ContainsKey(listOptions.ListType))
                    {
                        this[listOptions.ListType].Initialize(listOptions, listOptions.ListType);
                    }
                    else
                    {
                        Add(listOptions.ListType, listOptions);
                    }

                    // Skips whitespace between elements so NodeType shows the next element or the
                    // end tag.
                    reader.MoveToContent();
                }

                reader.ReadEndElement();
            }
            catch (Exception ex)
            {
                SelsaRen.Common.Formatting.FormattingLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Writes xml
        /// </summary>
        /// <param name="writer"><see cref="XmlWriter"/> instance</param>
        public void WriteXml(XmlWriter writer)
        {
            // Only the child elements are written; the wrapper element is written by the caller's
            // serializer.
            XmlSerializer serializer = new XmlSerializer(typeof(ListFormattingOptions));
            foreach (var key in this.Keys)
            {
                ListFormattingOptions list = this[key];
                serializer.Serialize(writer, list);
            }
        }

        /// <summary>
        /// Gets the <see cref="ListFormattingOptions"/> options for the specified <see cref="ListType"/>
        /// </summary>
        /// <param name="listType">List type</param>
        /// <returns>New <see cref="ListFormattingOptions"/> instance</returns>
        public ListFormattingOptions Get(ListType listType)
        {
            // TryGetValue overwrites output, so a missing key gives null and not this fresh
            // instance.
            ListFormattingOptions output = new ListFormattingOptions(listType);

            if (!this.TryGetValue(listType, out output))
            {
                SelsaRen.Common.Formatting.FormattingLogger.Instance.Error("Options for parenthesis type \"{0}\" not found", listType.ToString());
            }

            return output;
        }

        /// <summary>
        /// Updates the options for the specified list type
        /// </summary>
        /// <param name="listType"><see cref="ListType"/> instance</param>
        /// <param name="listOptions">This <see cref="ListFormattingOptions"/> instance will be added</param>
        public void UpdateOptions(ListType listType, ListFormattingOptions listOptions)
        {
            // Get returns null for a missing key, which leads to the Add below; it also logs an
            // error in that case.
            ListFormattingOptions optionsToUpdate = this.Get(listType);

            if (optionsToUpdate != null)
            {
                // The existing instance is updated in place, so the passed listOptions object is
                // not stored.
                optionsToUpdate.Initialize(listOptions, listType);
                return;
            }

            this.Add(listType, listOptions);
        }
    }
}
