/*
 * Turns one stored change log record, whose contents are XML rooted at ChangeDefinition, into a
 * BeforeAfterAuditEvent. Translate reads the header fields through ReadLogProperty and
 * ReadLogPropertyLong, then hands the change nodes to TranslateChangeRow, which groups them into
 * rows using ReadChangeProperty. Each reader demands exactly one matching node and throws
 * ApplicationException otherwise, so a malformed record fails the whole translation rather than
 * yielding a partial event.
 */
using System.Collections.Generic;
using System.Xml;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Event;
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using System;

namespace SelsaRen.Audit.Processor.Distributed
{
    public class BeforeAfterEventTranslator
    {
        public BeforeAfterAuditEvent Translate(LogRecord log, string serverName)
        {
            BeforeAfterAuditEvent res = new BeforeAfterAuditEvent();
            XmlDocument xdoc = new XmlDocument();
            // With no resolver set, external resources referenced by the XML are not fetched while
            // it is loaded.
            xdoc.XmlResolver = null;
            xdoc.InnerXml = log.LogContents;
            res.ApplicationName = this.ReadLogProperty(xdoc, "ApplicationName");
            res.TransactionId = this.ReadLogPropertyLong(xdoc, "TransactionId");
            res.TableName = this.ReadLogProperty(xdoc, "TableName");
            res.SchemaName = this.ReadLogProperty(xdoc, "SchemaName");
            res.DatabaseName = this.ReadLogProperty(xdoc, "DatabaseName");
            // The offset comes from the DateTime's Kind: zero for UTC, otherwise the local
            // machine's offset.
            res.StartTime = new DateTimeOffset(log.LogDateTime);
            // The ChangeType text must match an OperationType member name exactly, because this
            // Enum.Parse overload is case-sensitive; any other text throws ArgumentException.
            res.Operation = (OperationType)Enum.Parse(typeof(OperationType), this.ReadLogProperty(xdoc, "ChangeType"));
            res.ServerName = serverName;
            res.LoginName = this.ReadLogProperty(xdoc, "User");
            res.ClientHostName = this.ReadLogProperty(xdoc, "ClientHostname");

            XmlNodeList changes = xdoc.SelectNodes("/ChangeDefinition/Changes/change");
            res.Rows = this.TranslateChangeRow(changes).ToArray();
            return res;

        }

        private string ReadChangeProperty(XmlNode change, string nodeName)
        {

            XmlNodeList n = change.SelectNodes(nodeName);

            // Zero matches and several matches both fail, so a duplicated sub node is treated the
            // same as a missing one.
            if (n.Count != 1)
            {
                throw new ApplicationException(string.Format("Invalid Change Log XML Data structure - Sub node {0} could not be found", nodeName));
            }
            return n.Item(0).InnerText;
        }


        private string ReadLogProperty(XmlDocument logdata, string nodeName)
        {

            XmlNodeList n = logdata.SelectNodes(string.Format("/ChangeDefinition/{0}", nodeName));

            if (n.Count != 1)
            {
                throw new ApplicationException(string.Format("Invalid Log XML Data structure - Node {0} could not be found", nodeName));
            }
            return n.Item(0).InnerText;
        }

        private long ReadLogPropertyLong(XmlDocument logdata, string nodeName)
        {

            XmlNodeList n = logdata.SelectNodes(string.Format("/ChangeDefinition/{0}", nodeName));

            if (n.Count != 1)
            {
                throw new ApplicationException(string.Format("Invalid Log XML Data structure - Node {0} could not be found", nodeName));
            }
            // Non-numeric text makes Convert.ToInt64 throw FormatException.
            return Convert.ToInt64(n.Item(0).InnerText);
        }


        /// <summary>
        /// Groups consecutive change nodes that share a ChangeKeyValue into one row, and gives each
        /// row a fresh Guid. Only adjacent nodes are merged, so keys A, A, B, A give three rows
        /// holding two, one and one values. No nodes give an empty list.
        /// </summary>
        private List<BeforeAfterRow> TranslateChangeRow(XmlNodeList changes)
        {
            List<BeforeAfterRow> res = new List<BeforeAfterRow>();
            if (changes.Count > 0)
            {
                string currentId = ReadChangeProperty(changes[0], "ChangeKeyValue");

                BeforeAfterRow row = new BeforeAfterRow();
                row.Id = Guid.NewGuid();
                List<BeforeAfterValue> values = new List<BeforeAfterValue>();

                for (int i = 0; i < changes.Count; i++)
                {
                    string tmpId = ReadChangeProperty(changes[i], "ChangeKeyValue");

                    // Closes the finished row before starting one for the new key. The first node
                    // always matches currentId, so no empty row is emitted.
                    if (tmpId != currentId) // next row
                    {
                        row.Values = values.ToArray();
                        res.Add(row);
                        row = new BeforeAfterRow();
                        row.Id = Guid.NewGuid();
                        values = new List<BeforeAfterValue>();
                        currentId = tmpId;
                    }

                    BeforeAfterValue val = new BeforeAfterValue();
                    val.Column = ReadChangeProperty(changes[i], "ColumnName");
                    val.BeforeValue = EncoderDecoder.Decode(ReadChangeProperty(changes[i], "BeforeValue"));
                    val.Value = EncoderDecoder.Decode(ReadChangeProperty(changes[i], "AfterValue"));
                    values.Add(val);
                }

                // Adds the last open row, which the loop itself never closes.
                row.Values = values.ToArray();
                res.Add(row);
            }
            return res;
        }
    }
}
