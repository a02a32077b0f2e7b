using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using SelsaRen.Common.Formatting.Formatting.Enums;

namespace SelsaRen.Common.Formatting.Formatting;

[Serializable]
public class ListFormattingOptionsList : Dictionary<ListType, ListFormattingOptions>, IXmlSerializable
{
    #region Constructor

    /// <summary>
    /// A default constructor that isn't visible as a public constructor to your .NET project.
    /// So that developers can't create presentation
    /// </summary>
    internal ListFormattingOptionsList()
    {
    }

    #endregion

    #region Public Methods

    public void UpdateOptions(ListType listType, ListFormattingOptions listOptions)
    {
        // Get returns null when the type is missing and logs an error, so the first add of a type
        // always writes a log entry.
        ListFormattingOptions options = Get(listType);
        if (options != null)
        {
            // Copies into the stored instance instead of replacing it, so callers holding that
            // instance see the new values.
            options.Initialize(listOptions, listType);
        }
        else
        {
            // Stores the caller's object itself; later changes to it show up in this list.
            Add(listType, listOptions);
        }
    }
        
    public ListFormattingOptions Get(ListType listType)
    {
        // The new instance is always overwritten, because TryGetValue sets result to null on a
        // miss.
        ListFormattingOptions result = new ListFormattingOptions(listType);
        if (!TryGetValue(listType, out result))
        {
            FormattingLogger.Instance.Error("Options for parenthesis type \"{0}\" not found",
                listType.ToString());
        }
        return result;
    }

    #endregion

    #region IXmlSerializable Members
    /// <summary>
    /// This method is reserved and should not be used. 
    /// When implementing the IXmlSerializable interface, you should return null
    /// </summary>
    public XmlSchema GetSchema()
    {
        return null;
    }

    /// <summary>
    /// Deserialize the object
    /// </summary>
    /// <param name="reader"></param>
    public void ReadXml(XmlReader reader)
    {
        try
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ListFormattingOptions));
            // An empty element such as <x/> has no children and no end tag, so it is only read past
            // and no ReadEndElement is called.
            if (!reader.IsEmptyElement)
            {
                reader.Read();
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    // Deserialize moves the reader past each item; MoveToContent then skips
                    // whitespace so the loop test sees the next element or the end tag.
                    ListFormattingOptions item = (ListFormattingOptions)serializer.Deserialize(reader);
                    if (this.ContainsKey(item.ListType))
                    {
                        // A duplicate type in the XML overwrites the earlier values in place and
                        // keeps the same instance.
                        this[item.ListType].Initialize(item, item.ListType);
                    }
                    else
                    {
                        this.Add(item.ListType, item);
                    }
                    reader.MoveToContent();
                }
                reader.ReadEndElement();
            }
            else
            {
                reader.Read();
            }
        }
        catch (Exception ex)
        {
            // Any read failure is logged and swallowed; items read before the failure stay in the
            // list.
            FormattingLogger.Instance.Exception(ex);
            return;
        }
    }
    /// <summary>
    /// Serializer
    /// </summary>
    /// <param name="writer"></param>
    public void WriteXml(XmlWriter writer)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(ListFormattingOptions));
        // Writes one element per entry in key order, and ReadXml reads these same elements back.
        foreach (ListType key in this.Keys)
        {
            ListFormattingOptions item = this[key];
            serializer.Serialize(writer, item);
        }
    }
    #endregion
}
