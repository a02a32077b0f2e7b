/*
 * Holds one audited table change (the session, table and transaction it came from, plus one
 * ColumnChange per column value) and renders it as an XML fragment for the log. Callers set the
 * properties and add entries to the list that Changes returns, then call ToXml, which reads
 * whatever is set at that moment. ClientHostname and SchemaName can be set only from inside this
 * assembly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;
using SelsaRen.Comply.Shared;

namespace SelsaRen.Audit.BeforeAfter.CLRTrigger.Data
{
    public class ChangeDefinition
    {
        /// <summary>
        /// Created with the object, so Changes is never null and callers add to this same list
        /// rather than replacing it.
        /// </summary>
        private List<ColumnChange> m_changes = new List<ColumnChange>();

        public string ApplicationName
        {
            get;
            set;
        }

        public List<ColumnChange> Changes
        {
            get
            {
                return m_changes;
            }
        }

        public DateTime ChangeTimestamp
        {
            get;
            set;
        }

        public TableChangeType ChangeType
        {
            get;
            set;
        }

        public string ClientHostname
        {
            get;
            internal set;
        }

        public string DatabaseName
        {
            get;
            set;
        }

        public string SchemaName
        {
            get;
            internal set;
        }

        public string ServerName
        {
            get;
            set;
        }

        public string TableName
        {
            get;
            set;
        }

        public long TransactionId
        {
            get;
            set;
        }

        public string User
        {
            get;
            set;
        }

        /// <summary>
        /// The change as the log holds it: a ChangeDefinition element with the session and table
        /// details and a change element per column change, its values encoded.
        /// </summary>
        public string ToXml()
        {
            StringBuilder xml = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("ChangeDefinition");
                writer.WriteElementString("ApplicationName", ApplicationName);
                // Invariant culture keeps the number's text the same whatever culture the server
                // thread runs under.
                writer.WriteElementString("TransactionId", TransactionId.ToString(CultureInfo.InvariantCulture));
                writer.WriteElementString("TableName", TableName);
                writer.WriteElementString("SchemaName", SchemaName);
                writer.WriteElementString("DatabaseName", DatabaseName);
                // Writes the enum member's name, for example "Update".
                writer.WriteElementString("ChangeType", ChangeType.ToString());
                writer.WriteElementString("User", User);
                writer.WriteElementString("ClientHostname", ClientHostname);
                writer.WriteStartElement("Changes");
                // Only the before and after values go through EncoderDecoder.Encode; the key value
                // and column name are written as they stand, with the XmlWriter's normal text
                // escaping.
                foreach (ColumnChange change in Changes)
                {
                    writer.WriteStartElement("change");
                    writer.WriteElementString("ChangeKeyValue", change.ChangeKeyValue);
                    writer.WriteElementString("ColumnName", change.ColumnName);
                    writer.WriteElementString("BeforeValue", EncoderDecoder.Encode(change.BeforeValue));
                    writer.WriteElementString("AfterValue", EncoderDecoder.Encode(change.AfterValue));
                    writer.WriteEndElement();
                }
                // The first end closes Changes and the second closes ChangeDefinition; with no
                // column changes the output still holds an empty Changes element.
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            // Read only after the using block has disposed the writer, which flushes its buffered
            // output into the StringBuilder.
            return xml.ToString();
        }
    }
}
