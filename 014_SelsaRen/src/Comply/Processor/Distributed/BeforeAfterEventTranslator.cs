/*
 * Turns one LogRecord, whose LogContents holds a ChangeDefinition XML document, into a
 * BeforeAfterAuditEvent. Translate reads the header values from direct children of the root, takes
 * the start time from the record and the server name from the caller. It then hands the change
 * elements to TranslateChangeRow, which groups them into rows. Every lookup goes through the Read
 * helpers, which throw ApplicationException unless the node occurs exactly once, so a missing or
 * duplicated element stops the whole translation.
 */
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using SelsaRen.Audit.BeforeAfter.AppLogic.LegacyConversion;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Packages;
using SelsaRen.Comply.Shared.Types.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SelsaRen.Comply.Processor.Distributed
{
    public class BeforeAfterEventTranslator
    {
        public BeforeAfterAuditEvent Translate(LogRecord log, string serverName)
        {
            BeforeAfterAuditEvent baevent = new BeforeAfterAuditEvent();
            XmlDocument xdoc = new XmlDocument();
            // With no resolver set, external resources referenced by the document are not fetched
            // while it is loaded.
            xdoc.XmlResolver = null;
            xdoc.InnerXml = log.LogContents;

            baevent.ApplicationName = ReadLogProperty(xdoc, "ApplicationName");
            baevent.TransactionId = ReadLogPropertyLong(xdoc, "TransactionId");
            baevent.TableName = ReadLogProperty(xdoc, "TableName");
            baevent.SchemaName = ReadLogProperty(xdoc, "SchemaName");
            baevent.DatabaseName = ReadLogProperty(xdoc, "DatabaseName");
            baevent.StartTime = log.LogDateTime;
            // Enum.Parse without ignoreCase matches names exactly, so "Update" parses but "update"
            // throws ArgumentException.
            baevent.Operation = (OperationType)Enum.Parse(typeof(OperationType), ReadLogProperty(xdoc, "ChangeType"));
            baevent.ServerName = serverName;
            baevent.LoginName = ReadLogProperty(xdoc, "User");
            baevent.ClientHostName = ReadLogProperty(xdoc, "ClientHostname");

            // Absolute path; a document with no change elements yields an event with an empty Rows
            // array.
            XmlNodeList change_nodes = xdoc.SelectNodes("/ChangeDefinition/Changes/change");
            baevent.Rows = TranslateChangeRow(change_nodes).ToArray();          

            return baevent;
        }

        /// <summary>
        /// Consecutive changes with the same ChangeKeyValue form one row, and a key seen again
        /// after a different key starts a new row: keys A, A, B, A give three rows holding 2, 1 and
        /// 1 values. Each row gets a fresh Guid unrelated to its key.
        /// </summary>
        private List<BeforeAfterRow> TranslateChangeRow(XmlNodeList changes)
        {
            List<BeforeAfterRow> rows = new List<BeforeAfterRow>();

            if(changes.Count > 0)
            {
                string previous_rowKey = ReadChangeProperty(changes[0], "ChangeKeyValue");
                BeforeAfterRow br = new BeforeAfterRow();
                br.Id = Guid.NewGuid();
                List<BeforeAfterValue> col_values = new List<BeforeAfterValue>();

                for(int i=0; i < changes.Count; i++)
                {
                    string key = ReadChangeProperty(changes[i], "ChangeKeyValue");

                    if (key != previous_rowKey)
                    {
                        br.Values = col_values.ToArray();
                        rows.Add(br);

                        br = new BeforeAfterRow();
                        br.Id = Guid.NewGuid();
                        col_values = new List<BeforeAfterValue>();

                        previous_rowKey = key;  
                    }

                    BeforeAfterValue d = new BeforeAfterValue();
                    
                    d.Column = ReadChangeProperty(changes[i], "ColumnName");
                    d.BeforeValue = EncoderDecoder.Decode(ReadChangeProperty(changes[i], "BeforeValue"));
                    d.Value = EncoderDecoder.Decode(ReadChangeProperty(changes[i], "AfterValue"));

                   
                    col_values.Add(d);
                }

                // The last group is never closed inside the loop, so it is added here.
                br.Values = col_values.ToArray();
                rows.Add(br);
            }

            return rows;
        }

        /// <summary>
        /// The node name is a path relative to the change element, so only direct children of that
        /// name count; zero matches and two matches both throw.
        /// </summary>
        private string ReadChangeProperty(XmlNode change, string nodeName)
        {
            XmlNodeList c = change.SelectNodes(nodeName);

            if (c.Count != 1)
            {
                throw new ApplicationException(string.Format("Invalid Change Log XML Data structure - Sub node {0} could not be found", nodeName));
            }

            return c.Item(0).InnerText;
        }


        private string ReadLogProperty(XmlDocument logdata, string nodeName)
        {
            XmlNodeList c = logdata.SelectNodes(string.Format("/ChangeDefinition/{0}", nodeName));

            if (c.Count != 1)
            {
                throw new ApplicationException(string.Format("Invalid Log XML Data structure - Node {0} could not be found", nodeName ));
            }

            return c.Item(0).InnerText;
        }


        /// <summary>
        /// Same lookup as ReadLogProperty; Convert.ToInt64 then throws FormatException for
        /// non-numeric text.
        /// </summary>
        private Int64 ReadLogPropertyLong(XmlDocument logdata, string nodeName)
        {
            XmlNodeList c = logdata.SelectNodes(string.Format("/ChangeDefinition/{0}", nodeName));

            if (c.Count != 1)
            {
                throw new ApplicationException(string.Format("Invalid Log XML Data structure - Node {0} could not be found", nodeName));
            }
            return Convert.ToInt64(c.Item(0).InnerText);
        }
    }
}
