/*
 * Builds a snapshot of one tree node's location and its connection settings from a slash-separated
 * path string and a connection object. The constructor scans each path segment with a small
 * character state machine. It reads the type text before the bracket and the Name and Schema
 * attribute values inside it. Several of those results are then overwritten or filled from the
 * connection. All fields are readonly and set only in the constructor, so the object does not
 * change after construction.
 */
using System;
using Microsoft.SqlServer.Management.Common;

namespace SelsaRen.Debug.Ssms.SsmsLibrary
{
    public class SsmsNodeContext
    {
        /// <summary>
        /// Parser states: NODETYPE collects the text before '['. INSIDEBRACKETS waits for '@' or
        /// ']'. BEGINNODEINFO collects an attribute name up to '='. NODENAME and SCHEMANAME skip to
        /// the opening quote. The two VALUE states collect the quoted text.
        /// </summary>
        private const int STATUS_NODETYPE = 0;
        private const int STATUS_NODENAME = 1;
        private const int STATUS_SCHEMANAME = 2;
        private const int STATUS_INSIDEBRACKETS = 3;
        private const int STATUS_BEGINNODEINFO = 4;
        private const int STATUS_NODENAMEVALUE = 5;
        private const int STATUS_SCHEMANAMEVALUE = 6;
        
        public readonly string Server;
        public readonly string Database;
        public readonly string Schema;
        public readonly string NodeName;
        public readonly string NodeType;
        public readonly string ServerVersion;
        public readonly string UserName;
        public readonly string Password;
        public readonly bool IntegratedSecurity;
        public readonly string ConnectionString;
        public readonly string FullContext;
                                
        public SsmsNodeContext(string context, SqlOlapConnectionInfoBase connection)
        {
            string currentContext = context;
            string[] childContexts = currentContext.Split('/');
            // The fields keep their values across iterations. NodeName and NodeType are
            // overwritten by every segment, so the last segment wins. Server and Database change
            // only on segments of that type, and Schema changes only when a segment has a
            // non-empty schema.
            foreach (string childContext in childContexts)
            {
                // The state and buffers are reset for each segment, so nothing from one segment
                // carries into the next.
                int status = STATUS_NODETYPE;
                int i = 0;
                string nodeTypeBuffer = "";
                string attributeNameBuffer = "";
                string attributeValueBuffer = "";
                string schemaNameBuffer = "";
                bool breakOut = false;

                // The loop stops at the end of the segment or at the closing ']', so any text
                // after ']' is ignored. A segment with no brackets becomes the node type in full,
                // with an empty name.
                while (breakOut == false)
                {
                    if (i >= childContext.Length)
                        break;
                    char character = childContext[i];

                    switch (status)
                    {
                        case STATUS_NODETYPE:
                            if (character == '[')
                            {
                                status = STATUS_INSIDEBRACKETS;
                            }
                            else
                            {
                                nodeTypeBuffer += character; 
                            }
                            break;
                        case STATUS_INSIDEBRACKETS:
                            if (character == ']')
                            {
                                breakOut = true;
                            }
                            else if (character == '@')
                            {
                                status = STATUS_BEGINNODEINFO;
                            }
                            break;
                        case STATUS_BEGINNODEINFO:
                            // Only the Name and Schema attributes are captured. For any other
                            // attribute the scanner goes back to waiting for the next '@' or ']'.
                            if (character == '=')
                            {
                                if (attributeNameBuffer == "Name")
                                {
                                    attributeNameBuffer = "";
                                    status = STATUS_NODENAME;
                                }
                                else if (attributeNameBuffer == "Schema")
                                {
                                    attributeNameBuffer = "";
                                    status = STATUS_SCHEMANAME;
                                }
                                else
                                {
                                    status = STATUS_INSIDEBRACKETS;
                                }
                            }
                            else
                            {
                                attributeNameBuffer += character;
                            }
                            break;
                        case STATUS_NODENAME:
                            if (character == '\'')
                            {
                                status = STATUS_NODENAMEVALUE;
                            }
                            break;
                        case STATUS_NODENAMEVALUE:
                            if (character == '\'')
                            {
                                // A doubled quote inside the name is an escaped quote. One quote
                                // is kept, and this i++ plus the loop's i++ step past both.
                                if (childContext[i + 1] == '\'')
                                {
                                    attributeValueBuffer += character;
                                    i++;
                                }
                                else
                                {
                                    status = STATUS_INSIDEBRACKETS;
                                }
                            }
                            else
                            {
                                attributeValueBuffer += character;
                            }
                            break;
                        case STATUS_SCHEMANAME:
                            if (character == '\'')
                            {
                                status = STATUS_SCHEMANAMEVALUE;
                            }
                            break;
                        case STATUS_SCHEMANAMEVALUE:
                            // The schema value has no escape handling, so the first quote ends it.
                            if (character == '\'')
                            {
                                status = STATUS_INSIDEBRACKETS;
                            }
                            else
                            {
                                schemaNameBuffer += character;
                            }
                            break;
                    }
                    i++;
                }

                NodeName = attributeValueBuffer;
                NodeType = nodeTypeBuffer;
                if (NodeType == "Server")
                {
                    NodeType = "Server";
                    Server = NodeName;
                }
                if (NodeType == "Database")
                    Database = NodeName;
                if (schemaNameBuffer.Length > 0)
                    Schema = schemaNameBuffer;
            }

            // The connection values are applied after parsing. Server is replaced by the
            // connection's server name whatever the path said. Database falls back to the
            // connection only when no Database segment supplied a name.
            Server = connection.ServerName;
            Database = string.IsNullOrEmpty(Database) ? connection.DatabaseName : Database;
            // ServerVersion stays null when the connection reports no version.
            ServerVersion = connection.ServerVersion == null ? null : connection.ServerVersion.ToString();
            UserName = connection.UserName;
            Password = connection.Password;
            IntegratedSecurity = connection.UseIntegratedSecurity;
            ConnectionString = connection.ConnectionString;
            // The NodeType found by the loop is replaced by the result of SsmsManager.GetNodeType
            // on the whole context string.
            NodeType = SsmsManager.GetNodeType(context);
            FullContext = context;          
        }
    }
}
