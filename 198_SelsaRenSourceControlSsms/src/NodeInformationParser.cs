/*
 * Turns an Object Explorer node's context string, a path such as
 * Server[@Name='s']/Database[@Name='db']/Table[@Name='t' and @Schema='dbo'], plus the active query
 * window's connection info, into server, database, schema, object name and node type. The context
 * string comes from the node, cast to INodeContext, or from a string given to the other
 * constructor, and it is re-read on every use. ExtractBasicNodeData must run before the getter
 * properties hold values. It classifies the node with GetNodeType and GetShortTypeFromNodeType,
 * slices out database and schema, and takes the name through a regex. The Extract* methods each
 * run one named-group pattern over the same string and return an empty string when nothing
 * matches.
 */
using System;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SelsaRen.SourceControlTool;

namespace SelsaRen.SourceControl.Ssms
{
    /// <summary>
    /// Class for extracting data from database object's nodes
    /// </summary>
    public class NodeInformationParser
    {
        /// <summary>
        /// Null when the instance was built from a string, in which case m_contextString is used
        /// instead.
        /// </summary>
        private readonly INodeInformation m_node;
        #region constants
        /// <summary>
        /// Key looked up in the connection's AdvancedOptions to take a database name when the node
        /// path carries none.
        /// </summary>
        const string KEY_DATABASE = "DATABASE";
        const string REGEX_TABLE = "(?:Table\\[\\@Name\\=\\')(?<ItemName>.*)(?:\\' and \\@Schema)";
        const string REGEX_VIEW = "(?:View\\[\\@Name\\=\\')(?<ItemName>.*)(?:\\' and \\@Schema)";
        const string REGEX_STORED_PROCEDURE = "(?:StoredProcedure\\[\\@Name\\=\\')(?<ItemName>.*)(?:\\' and \\@Schema)";
        const string REGEX_USER_DEFINED_FUNCTION = "(?:UserDefinedFunction\\[\\@Name\\=\\')(?<ItemName>.*)(?:\\' and \\@Schema)";
        const string REGEX_USER_DEFINED_AGGREGATE = "(?:UserDefinedAggregate\\[\\@Name\\=\\')(?<ItemName>.*)(?:\\' and \\@Schema)";
        /// <summary>
        /// Column and parameter patterns end at the closing '] rather than at a schema attribute.
        /// </summary>
        const string REGEX_COLUMN_NAME = "(?:Column\\[\\@Name\\=\\')(?<ItemName>.*)(?:\\'\\])";
        const string REGEX_PARAMETER_NAME = "(?:Param\\[\\@Name\\=\\')(?<ItemName>.*)(?:\\'\\])";
        /// <summary>
        /// Group name shared by every pattern above; ExtractItemName and ExtractItemNameByRegEx
        /// read the capture through it.
        /// </summary>
        const string REGEX_GROUP_NAME = "ItemName";

        #endregion

        #region Properties

        /// <summary>
        /// These getters return null until ExtractBasicNodeData has filled the backing fields.
        /// </summary>
        public string Username
        {
            get { return m_username; }
        }
        public string Password
        {
            get { return m_password; }
        }
        public string Server
        {
            get { return m_server; }
        }
        public string Database
        {
            get { return m_database; }
        }
        public string Schema
        {
            get { return m_schema; }
        }
        public string Name
        {
            get { return m_name; }
        }
        public string NodeType
        {
            get { return m_nodeType; }
        }
        /// <summary>
        /// Set by a failed ExtractBasicNodeData and not cleared by a later successful call.
        /// </summary>
        public Exception LastException { get; set; }

        #endregion
        private string m_username;
        private string m_password;
        private string m_server;
        private string m_database;
        private string m_schema;
        private string m_name;
        private string m_nodeType;
        /// <summary>
        /// Used only to choose the name pattern in ExtractItemName.
        /// </summary>
        private string m_nodeShortType;
        private int m_authenticationType;
        private readonly string m_contextString = String.Empty;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="node"></param>
        public NodeInformationParser(INodeInformation node)
        {
            m_node = node;
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="contextString"></param>
        public NodeInformationParser(string contextString)
        {
           m_contextString = contextString;

        }

        private string GetContextString()
        {
            // Reads the node's Context on every call; a node that does not implement INodeContext
            // makes the cast throw.
            return m_node != null ? ((INodeContext) m_node).Context : m_contextString;
        }

        /// <summary>
        /// Extract data from database object's nodes
        /// </summary>
        /// <returns></returns>
        public bool ExtractBasicNodeData()
        {
            try
            {
                // Type comes first because the slicing below is chosen by it.
                m_nodeType = GetNodeType(GetContextString());
                m_nodeShortType = GetShortTypeFromNodeType(m_nodeType);
                m_server = ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.ServerName;
                // The index check guards GetValues; only the first value is kept. For nodes below
                // the server this value is replaced by the one parsed from the path.
                int dbIndex = Array.IndexOf(ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.AdvancedOptions.AllKeys, KEY_DATABASE);
                if (dbIndex > -1)
                {
                    string[] valueList = ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.AdvancedOptions.GetValues(KEY_DATABASE);
                    if (valueList != null)
                    {
                        m_database = valueList[0];
                    }
                }

                m_authenticationType = ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.AuthenticationType;

                // Username and password are read only when the authentication type is not 0;
                // otherwise they stay as they were.
                if (!m_authenticationType.Equals(0))
                {
                    m_username = ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.UserName;
                    m_password = ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.Password;
                }                   
                //extract NodeName, NodeSchema and NodeDatabase from context string 
                if (m_nodeType != "Server" && !String.IsNullOrEmpty(m_nodeType))
                {
                    // 18 is the length of "]/Database[@Name='", so m_database holds everything
                    // after the opening quote, e.g. "db']/Table[@Name='t' and @Schema='dbo']".
                    m_database = GetContextString().Substring(GetContextString().IndexOf("]/Database[@Name='") + 18);

                    if (m_nodeType != "Database")
                    {
                        // Schema and name start from the same tail, so it is copied before
                        // m_database is trimmed.
                        m_schema = m_database;
                        m_name = m_database;
                        // Cutting at the first quote leaves "db" in the example.
                        m_database = m_database.Substring(0, StringUtility.IndexOf(m_database, "'"));

                        // 15 is the length of "' and @Schema='"; the tail "dbo']" is then cut at
                        // its first quote, giving "dbo".
                        m_schema = m_schema.Substring(StringUtility.IndexOf(m_schema, "' and @Schema='") + 15);
                        m_schema = m_schema.Substring(0, StringUtility.IndexOf(m_schema, "'"));

                        // The name is matched against the whole context string, not the tail;
                        // short types with no pattern yield an empty string.
                        m_name = ExtractItemName(m_nodeShortType);
                    }                  
                    else
                    {
                        m_database = m_database.Substring(0, StringUtility.IndexOf(m_database, "'"));
                    }
                }

                // Also reached for Server nodes and an empty type, where only the connection
                // fields are set.
                return true;
            }
            catch (Exception ex)
            {
                // Fields assigned before the failure keep their new values.
                LastException = ex;
                LogHelper.LogException("Unable to parse node data", ex);
            }

            return false;
        }

        /// <summary>
        /// Unlike ExtractItemNameByRegEx this has no catch, so errors reach ExtractBasicNodeData.
        /// An unlisted type leaves an empty pattern, which has no ItemName group, so the method
        /// returns an empty string.
        /// </summary>
        private string ExtractItemName(string type)
        {
            var regex = "";
            switch (type)
            {
                case "Table":
                    regex = REGEX_TABLE;
                    break;
                case "View":
                    regex = REGEX_VIEW;
                    break;
                case "Procedure":
                case "StoredProcedure":
                    regex = REGEX_STORED_PROCEDURE;
                    break;
                case "UserDefinedFunction":
                case "Function":
                    regex = REGEX_USER_DEFINED_FUNCTION;
                    break;
                case "AggregateFunction":
                case "UserDefinedAggregate":
                case "Aggregate":
                    regex = REGEX_USER_DEFINED_AGGREGATE;
                    break;
            }
       
            var r = new Regex(regex);
            MatchCollection mc = r.Matches(GetContextString());

            // The first match whose group succeeded wins.
            foreach (Match item in mc)
            {
                if (item.Groups != null && item.Groups[REGEX_GROUP_NAME].Success)
                {
                    return CleanupEscapeCharacters(item.Groups[REGEX_GROUP_NAME].ToString());
                }
            }

            return string.Empty;
        }

        private static string CleanupEscapeCharacters(string stringToClean)
        {
            // Quotes inside names appear doubled in the context string, e.g. it''s becomes it's.
            return stringToClean.Replace("''", "'");
        }

        /// <summary>
        /// get database object name from database object's URN
        /// </summary>
        /// <param name="contextInfo"></param>
        public static string GetNodeType(string contextInfo)
        {
            //this part isin case when Name attribute contains '/' character we need to replace it with e.g. '$i$'
            var regEx = new Regex(@"['][^']+[']");
            // Each quoted value is swapped for a $i$ placeholder so that a '/' inside a name does
            // not split the path.
            MatchCollection matchCollection = regEx.Matches(contextInfo);

            if (matchCollection != null && matchCollection.Count > 0)
            {
                // Working from the last match to the first keeps the Index of earlier matches
                // valid while later text is replaced.
                for (int i = matchCollection.Count - 1; i >= 0; i--)
                {
                    Match matchValue = matchCollection[i];

                    if (matchValue.Index == 0)
                    {
                        //its first element
                        contextInfo = StringUtility.Format("${0}$", i) +
                                      (contextInfo.Length != matchValue.Length
                                           ? contextInfo.Substring(matchValue.Length)
                                           : "");
                    }
                    else
                    {
                        // Splices the placeholder in place of the quoted run, keeping the text
                        // before and after it.
                        contextInfo = contextInfo.Substring(0, (matchValue.Index)) + StringUtility.Format("${0}$", i) +
                                      (contextInfo.Length != matchValue.Index + matchValue.Length
                                           ? contextInfo.Substring((matchValue.Index + matchValue.Length))
                                           : "");
                    }

                }
            }

            string[] parts = contextInfo.Split('/');

            for (int i = 0; i < parts.Length; i++)
            {
                string item = parts[i];

                for (int j = 0; j < matchCollection.Count; j++)
                {
                    // Restores each placeholder to its original quoted text; the trailing $ stops
                    // $1$ from matching inside $10$.
                    item = item.Replace(StringUtility.Format("${0}$", j), matchCollection[j].Value);
                }
                parts[i] = item;
            }

            string nodeType;
            // A segment without '[' is taken whole as the type; otherwise the text before the
            // first '[' is used, e.g. Table[@Name='t'...] gives Table.
            if (!parts[parts.Length - 1].Contains("["))
            {
                nodeType = parts[parts.Length - 1];
            }
                
            else
            {
                nodeType = parts[parts.Length - 1].Substring(0, StringUtility.IndexOf(parts[parts.Length - 1], "["));                
            }

            //for folders, prefix the parent node type and append the folder type if present
            //e.g "Folder[@Name='Job Activity Monitor']"
            if (nodeType == "Folder")
            {
                // For a Folder the parent's type is prefixed, e.g. X/Folder[@Name='Job Activity
                // Monitor'] gives X_Folder.
                string tempString = parts[parts.Length - 1];
                if (!parts[parts.Length - 2].Contains("["))
                    nodeType = parts[parts.Length - 2] + "_" + nodeType;
                else
                    nodeType = parts[parts.Length - 2].Substring(0, StringUtility.IndexOf(parts[parts.Length - 2], "[")) + "_" +
                               nodeType;

                // 7 is the length of "@Type='", so the value between it and the segment's last
                // quote is appended, e.g. @Type='Jobs' turns X_Folder into X_Folder_Jobs.
                if (tempString.Contains("@Type"))
                    nodeType = nodeType + "_" +
                               tempString.Substring(StringUtility.IndexOf(tempString, "@Type") + 7,
                                                    tempString.LastIndexOf("'") - StringUtility.IndexOf(tempString, "@Type") - 7);
            }
            return nodeType;
        }

        public static string GetShortTypeFromNodeType(string nodeType)
        {
            // Folds synonyms into the short names that ExtractItemName switches on; Param becomes
            // Parameter and any other type passes through unchanged.
            switch (nodeType)
            {
                case "Table":
                case "View":
                case "Column":
                    return nodeType;
                case "Procedure":
                case "StoredProcedure":
                    return "Procedure";
                case "Function":
                case "UserDefinedFunction":
                    return "Function";
                case "Aggregate":
                case "AggregateFunction":
                    return "Aggregate";
                case "Param":
                    return "Parameter";
                default:
                    return nodeType;
            }
        }

        /// <summary>
        /// Extract table name from node's context string
        /// </summary>
        /// <returns></returns>
        public  string ExtractTableName()
        {
            var regex = REGEX_TABLE;
            // Each public Extract* method below runs one fixed pattern through
            // ExtractItemNameByRegEx and returns the first captured name or an empty string.
            return ExtractItemNameByRegEx(regex);
        }

        /// <summary>
        /// Extract view name from node's context string
        /// </summary>
        /// <returns></returns>
        public  string ExtactView()
        {
            var regex = REGEX_VIEW;
            return ExtractItemNameByRegEx(regex);
        }

        public string ExtractColumnName()
        {
            var regex = REGEX_COLUMN_NAME;
            // Matches anywhere in the context string, so a Column step is found wherever it
            // appears in the path.
            return ExtractItemNameByRegEx(regex);
        }

        public string ExtractParameterName()
        {
            var regex = REGEX_PARAMETER_NAME;
            return ExtractItemNameByRegEx(regex);
        }

        /// <summary>
        /// Extract stored procedure name from node's context string
        /// </summary>
        /// <returns></returns>
        public  string ExtractStoredProcedure()
        {
            var regex = REGEX_STORED_PROCEDURE; 
            return ExtractItemNameByRegEx(regex);
        }

        public string ExtractStoredProcedureOrFunction()
        {
            var regex = String.Empty;
            // This checks the context string from the node or the constructor, whichever applies.
            if(GetContextString().Contains("/StoredProcedure"))
            {
                regex = REGEX_STORED_PROCEDURE; 
            }
            else
            {
                regex = REGEX_USER_DEFINED_FUNCTION;
            }
 
            return ExtractItemNameByRegEx(regex);
        }
 

        /// <summary>
        /// Extract function name from node's context string
        /// </summary>
        /// <returns></returns>
        public string ExtractFunction()
        {
            var regex = REGEX_USER_DEFINED_FUNCTION;
            return ExtractItemNameByRegEx(regex); 
        }

        public string ExtractAggregate()
        {
            var regex = REGEX_USER_DEFINED_AGGREGATE;
            return ExtractItemNameByRegEx(regex);
        }

        /// <summary>
        /// Shared by the public extractors. Any exception is logged and turns into an empty string,
        /// the same value as no match.
        /// </summary>
        private string ExtractItemNameByRegEx(string regexForElement)
        {
            try
            {
                var r = new Regex(regexForElement);

                MatchCollection mc = r.Matches(GetContextString());

                foreach (Match item in mc)
                {
                    if (item.Groups != null && item.Groups[REGEX_GROUP_NAME].Success)
                    {
                        return CleanupEscapeCharacters(item.Groups[REGEX_GROUP_NAME].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error extracting object name", ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// Static and independent of any instance, so callers pass the context string in.
        /// </summary>
        internal static string ExtractNodeSchema(string contextInfo)
        {
            try
            {
                // Takes the first @Schema='...' with at least one character between the quotes; an
                // empty schema does not match.
                var regEx = new Regex(@"@Schema=['][^']+[']");
                MatchCollection nameMatches = regEx.Matches(contextInfo);

                if (nameMatches != null && nameMatches.Count > 0)
                {
                    string node = nameMatches[0].Value;

                    // The lazy capture between lookarounds takes the text between the first pair
                    // of quotes, e.g. @Schema='dbo' gives dbo.
                    regEx = new Regex(@"(?<=')(.*?)(?=')");
                    nameMatches = regEx.Matches(node);

                    if (nameMatches != null && nameMatches.Count > 0)
                    {
                        node = nameMatches[0].Value.Replace("'", "");
                        return node;
                    }
                }
            }
            catch(Exception ex)
            {
                LogHelper.LogException("Error ExtractNodeSchema", ex);                
            }

            // Reached when no schema is found or an exception was logged.
            return "";
        }
    }
}
