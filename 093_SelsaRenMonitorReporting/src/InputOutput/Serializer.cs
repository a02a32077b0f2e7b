/*
 * Converts a ReportNode tree to and from XML with XmlSerializer. Read rejects any element or
 * attribute the model does not map by throwing an ApplicationException that carries only its local
 * name. The handlers are attached for a single call and removed in a finally block. Write returns
 * indented XML, or an empty string for null.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using SelsaRen.Monitor.Reporting.Model;

namespace SelsaRen.Monitor.Reporting.InputOutput
{
    public static class Serializer
    {
        public static ReportNode Read(string definition)
        {
            using (var textReader = new StringReader(definition))
            {
                // A new serializer is built on every call, so handlers attached here affect only
                // this read.
                var serializer = new XmlSerializer(typeof (ReportNode));

                serializer.UnknownAttribute += SerializerOnUnknownAttribute;
                serializer.UnknownElement += SerializerOnUnknownElement;
                try
                {
                    using (var xmlReader = System.Xml.XmlReader.Create(textReader))
                    {
                        return (ReportNode) serializer.Deserialize(xmlReader);
                    }
                }
                finally
                {
                    // Detaching also runs when deserialization fails.
                    serializer.UnknownAttribute -= SerializerOnUnknownAttribute;
                    serializer.UnknownElement -= SerializerOnUnknownElement;
                }
            }
        }

        private static void SerializerOnUnknownElement(object sender, XmlElementEventArgs args)
        {
            // The message holds only the unknown element's local name.
            throw new ApplicationException(args.Element.LocalName);
        }

        private static void SerializerOnUnknownAttribute(object sender, XmlAttributeEventArgs args)
        {
            throw new ApplicationException(args.Attr.LocalName);
        }

        public static string Write(ReportNode definition)
        {
            if (definition == null)
                return String.Empty;
            
            var settings = new System.Xml.XmlWriterSettings { Indent = true };
            using (var tw = new StringWriter())
            {
                // Because it writes into a StringWriter, the XML declaration states utf-16.
                using (var xw = System.Xml.XmlWriter.Create(tw,settings))
                {
                        var serializer = new XmlSerializer(typeof (ReportNode));
                        serializer.Serialize(xw, definition);
                }
                // Read only after the XmlWriter is disposed, so all buffered output has reached
                // the StringWriter.
                return tw.ToString();
            }
        }

    }
}
