/*
 * Builds AuditEvent instances from optional named arguments and turns trailing custom data into a
 * string. Fields the caller does not pass stay null, except the start time, which is filled in.
 * Custom data is stored either as one raw string or as a flat XML fragment from CreateCustomData,
 * which pairs consecutive arguments as element name and text value.
 */
using System;
using System.IO;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Packages;
using System.Xml;
using System.Text;

namespace SelsaRen.Comply.Processor.Packages
{
    static class AuditEventFactory
    {
        internal static AuditEvent Create(
            AuditEventType type,
            string serverName = null,
            // Events
            int? eventClass = null,
            int? eventSubClass = null,
            DateTimeOffset? startTime = null,
            DateTimeOffset? endTime = null,
            int? duration = null,
            string applicationName = null,
            string clientHostName = null,
            int? clientProcessId = null,
            string loginName = null,
            byte[] loginSid = null,
            int? spid = null,
            string databaseName = null,
            int? databaseId = null,
            bool? success = null,
            bool? isSystem = null,
            int? objectType = null,
            int? objectId = null,
            string objectSchemaName = null,
            string objectName = null,
            long? transactionId = null,
            string textData = null,
            byte[] binaryData = null,
            string accessList = null,
            params object[] customData // property can be set directly as value, or manner tag-value
            )
        {
            AuditEvent ev = new AuditEvent(type);

            // Server

            ev.ServerName = serverName;


            // Events

            ev.EventClass = eventClass;
            ev.EventSubClass = eventSubClass;

            // A missing start time becomes the current local time, so each event has a StartTime;
            // EndTime and Duration are left as given.
            ev.StartTime = startTime != null ? startTime : DateTimeOffset.Now;
            ev.EndTime = endTime;

            ev.Duration = duration;

            ev.ApplicationName = applicationName;
            ev.ClientHostName = clientHostName;
            ev.ClientProcessId = clientProcessId;

            ev.LoginName = loginName;
            ev.LoginSid = loginSid;
            ev.Spid = spid;

            ev.DatabaseName = databaseName;
            ev.DatabaseId = databaseId;

            ev.Success = success;
            ev.IsSystem = isSystem;

            ev.ObjectType = objectType;
            ev.ObjectId = objectId;
            ev.SchemaName = objectSchemaName;
            ev.ObjectName = objectName;

            ev.TransactionId = transactionId;
            ev.TextData = textData;

            ev.BinaryData = binaryData;

            ev.AccessList = accessList;


            // An explicit null array gives null custom data. A single string is stored as is,
            // without XML wrapping. Anything else, including an empty array from omitting the
            // argument, goes to CreateCustomData.
            if (customData == null)
                ev.ActorCustomData = null;
            else
                if (customData.Length == 1 && customData[0] is string)
                    ev.ActorCustomData = customData[0] as string;
                else
                    ev.ActorCustomData = CreateCustomData(customData);


            return ev;
        }


        /// <summary>
        /// Arguments alternate between tag name and value. For example, ("user", "bob", "count", 3)
        /// gives &lt;user&gt;bob&lt;/user&gt;&lt;count&gt;3&lt;/count&gt;. An odd trailing tag, as
        /// in ("a", "1", "b"), gives &lt;a&gt;1&lt;/a&gt; followed by an empty &lt;b /&gt; element.
        /// </summary>
        internal static string CreateCustomData(params object[] tagsAndValues)
        {
            if (tagsAndValues == null)
                return null;

            string theValue;
            using (MemoryStream xmlStream = new MemoryStream())
            {
                using (XmlTextWriter xw = new XmlTextWriter(xmlStream, Encoding.Unicode))
                {
                    object tagValue = null;
                    foreach (object o in tagsAndValues)
                    {
                        // A null tagValue means this item names the next element. A null item in
                        // this position is skipped, so the following item becomes the tag.
                        if (tagValue == null)
                        {
                            tagValue = o;
                        }
                        else
                        {
                            object tagData = o;
                            xw.WriteStartElement(tagValue.ToString());
                            xw.WriteValue(tagData.ToString());
                            xw.WriteEndElement();
                            // Resetting tagValue here makes the next item start a new tag/value
                            // pair.
                            tagValue = null;
                        }

                    }

                    if (tagValue != null)
                    {
                        xw.WriteStartElement(tagValue.ToString());
                        xw.WriteEndElement();
                    }

                    // Flushing pushes the buffered XML into the stream, and rewinding lets the
                    // reader start from the first written byte rather than the end.
                    xw.Flush();
                    xmlStream.Position = 0;
                    using (StreamReader rd = new StreamReader(xmlStream))
                    {
                        theValue = rd.ReadToEnd();
                    }
                }
            }
            return theValue;
        }
    }
}
