/*
 * Parses an Object Explorer context string into server, database, schema, node name and type, then
 * fills connection details from the supplied SqlOlapConnectionInfoBase. The context is split on
 * slashes, and a character state machine walks each segment: it reads the node type before the
 * first bracket, then the quoted Name and Schema values inside the brackets. Later segments
 * replace earlier values, and the connection then supplies the server name, login data and
 * connection string.
 */
using System;
using Microsoft.SqlServer.Management.Common;

namespace SelsaRen.Refactor.Ssms.SsmsLibrary
{
    /// <summary>
    /// Object for processing object explorer node Contexts
    /// Most UI element contexts are returned as:
    /// NodeType[@Key1=Value1][@KeyN=ValueN]
    /// For example: Server[@Name=MYSERVER][@NetworkAddress=xyzyzABC123]
    /// Helper class processes the Keys and Values to return the name of the object.
    /// </summary>
    public class SsmsNodeContext
    {
        /// <summary>
        /// The numbers only label parser states: reading the type, waiting for a Name or Schema
        /// opening quote, inside brackets, reading an attribute key, and reading a quoted Name or
        /// Schema value.
        /// </summary>
        const int STATUS_NODETYPE = 0;
        const int STATUS_NODENAME = 1;
        const int STATUS_SCHEMANAME = 2;
        const int STATUS_INSIDEBRACKETS = 3;
        const int STATUS_BEGINNODEINFO = 4;
        const int STATUS_NODENAMEVALUE = 5;
        const int STATUS_SCHEMANAMEVALUE = 6;

        public string Server { get; set; }
        public string Database { get; set; }
        public string Schema { get; set; }
        public string NodeName { get; set; }
        public string NodeType { get; set; }
        public string ServerVersion { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool IntegratedSecurity { get; set; }
        public string ConnectionString { get; set; }
        public string FullContext { get; set; }

        public SsmsNodeContext(string context, SqlOlapConnectionInfoBase connection)
         {
            var options = context.Split('/');

#region Simple parsing
            foreach (var option in options)
            {
                // All state restarts per segment, so a segment's name, type and schema never carry
                // into the next one.
                int i = 0;
                int status = STATUS_NODETYPE;
                string strItemType = string.Empty;
                string strItemKey = string.Empty;
                string strItemName = string.Empty;
                string strScmName = string.Empty;
                bool bBreak = false;

                while (!bBreak)
                {
                    // A segment that runs out before a closing bracket simply ends the scan; an
                    // empty segment, such as after a trailing slash, leaves name and type empty.
                    if (i >= option.Length) break;

                    // For Table[@Name='T''x' and @Schema='dbo'] the type is Table, the name T'x
                    // and the schema dbo; the text between the values is skipped while inside
                    // brackets.
                    char ch = option[i++];

                    switch (status)
                    {
                        case STATUS_NODETYPE:
                            if (ch == ('['))
                                status = STATUS_INSIDEBRACKETS;
                            else
                                strItemType += ch;
                            break;
                        case STATUS_INSIDEBRACKETS:
                            // The first closing bracket ends the segment, so anything after it,
                            // like a second [@Key=...] group, is ignored.
                            if (ch == (']'))
                                bBreak = true;
                            else if (ch == '@')
                                status = STATUS_BEGINNODEINFO;
                            break;
                        case STATUS_BEGINNODEINFO:
                            if (ch == '=')
                            {
                                if (strItemKey == "Name")
                                {
                                    strItemKey = "";
                                    status = STATUS_NODENAME;
                                }
                                else if (strItemKey == "Schema")
                                {
                                    strItemKey = "";
                                    status = STATUS_SCHEMANAME;
                                }
                                else
                                    status = STATUS_INSIDEBRACKETS;
                            }
                            else
                                strItemKey += ch;
                            break;
                        case STATUS_NODENAME:
                            if (ch == ('\''))
                            {
                                status = STATUS_NODENAMEVALUE;
                            }
                            break;
                        case STATUS_NODENAMEVALUE:
                            if (ch == '\'')
                            {
                                // Looks one character ahead: a doubled quote inside a name stands
                                // for one literal quote, so 'T''x' reads as T'x.
                                if (option[i] == '\'')
                                {
                                    strItemName += ch;
                                    i++;
                                }
                                else
                                    status = STATUS_INSIDEBRACKETS;
                            }
                            else
                            {
                                strItemName += ch;    
                            }
                            break;

                        case STATUS_SCHEMANAME:
                            if (ch == '\'')
                            {
                                status = STATUS_SCHEMANAMEVALUE;
                            }
                            break;
                        case STATUS_SCHEMANAMEVALUE:
                            if (ch == '\'')
                            {
                                status = STATUS_INSIDEBRACKETS;
                            }
                            else
                            {
                                strScmName += ch;
                            }
                            break;
                    }
                }

                  // setup all data
                    NodeName = strItemName;
                    // Each segment overwrites NodeName and NodeType, so after the loop they hold
                    // the last segment's values. Server and Database keep the names from segments
                    // typed Server and Database.
                    NodeType = strItemType;
                    if (NodeType == "Server")
                    {
                        NodeType = "Server";
                        Server = NodeName;
                    }
                    if (NodeType == "Database")
                    {
                        Database = NodeName;
                    }                    
                    // Schema changes only when a segment supplied one, so the last non-empty
                    // schema wins.
                    if (strScmName.Length > 0)
                    {
                        Schema = strScmName;
                    }
            }
#endregion

            // additional settings
            Server = connection.ServerName;
            // The connection's server name always replaces any parsed one, while a name from a
            // Database segment takes priority over the connection's database.
            Database = string.IsNullOrEmpty(Database) ? connection.DatabaseName : Database;

            ServerVersion = connection.ServerVersion == null ? null : connection.ServerVersion.ToString();
            UserName = connection.UserName;
            Password = connection.Password;
            IntegratedSecurity = connection.UseIntegratedSecurity;
            ConnectionString = connection.ConnectionString;
            // The parsed type is replaced by the value NodeInformationParser derives from the
            // whole context string.
            NodeType = NodeInformationParser.GetNodeType(context);

            FullContext = context;
        }

    }
}
