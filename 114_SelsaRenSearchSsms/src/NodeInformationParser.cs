/*
 * Reads an Object Explorer node's context path, taken either live from an INodeInformation or from
 * a stored string, and pulls out the node type, database, schema and item name, plus the server
 * and credentials of the active query window's connection. ExtractBasicNodeData drives this: it
 * classifies the node with GetNodeType, maps that type to a short form, reads connection details
 * from ServiceCache, then slices the database and schema out of the path and calls
 * ExtractItemName. The public Extract methods each run one named-group regex against the same
 * context string and collapse doubled quotes. Results sit in fields behind read-only properties,
 * so they are only filled after ExtractBasicNodeData runs; its failures are logged and kept in
 * LastException.
 */
using System;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SelsaRen.Common;

namespace SelsaRen.Search.Ssms
{
    internal class NodeInformationParser
    {
        /// <summary>
        /// Key looked up in the connection's AdvancedOptions to find a database already chosen for
        /// the connection.
        /// </summary>
        private const string KEY_DATABASE = "DATABASE";
        private const string ERR_PARSING = "Unable to parse node data";

        /// <summary>
        /// Each pattern captures the text between Name=' and the closing delimiter into the
        /// ItemName group; because .* is greedy, the capture runs to the last occurrence of that
        /// delimiter in the whole context string.
        /// </summary>
        private const string REGEX_TABLE = @"(?:Table\[\@Name\=\')(?<ItemName>.*)(?:\' and \@Schema)";
        private const string REGEX_VIEW = @"(?:View\[\@Name\=\')(?<ItemName>.*)(?:\' and \@Schema)";
        private const string REGEX_STORED_PROCEDURE = @"(?:StoredProcedure\[\@Name\=\')(?<ItemName>.*)(?:\' and \@Schema)";
        private const string REGEX_USER_DEFINED_FUNCTION = @"(?:UserDefinedFunction\[\@Name\=\')(?<ItemName>.*)(?:\' and \@Schema)";
        private const string REGEX_USER_DEFINED_AGGREGATE = @"(?:UserDefinedAggregate\[\@Name\=\')(?<ItemName>.*)(?:\' and \@Schema)";
        /// <summary>
        /// Column and Param patterns close on "']" rather than on a schema clause.
        /// </summary>
        private const string REGEX_COLUMN_NAME = @"(?:Column\[\@Name\=\')(?<ItemName>.*)(?:\'\])";
        private const string REGEX_PARAMETER_NAME = @"(?:Param\[\@Name\=\')(?<ItemName>.*)(?:\'\])";

        private const string REGEX_GROUP_NAME = "ItemName";

        /// <summary>
        /// When set, this node takes precedence over m_contextString in GetContextString.
        /// </summary>
        private INodeInformation m_node;
        private string m_username;
        private string m_password;
        private string m_server;
        private string m_database;
        private string m_schema;
        private string m_name;
        private string m_nodeType;
        private string m_nodeShortType;
        private string m_contextString = string.Empty;
        /// <summary>
        /// Zero means no credentials are copied from the connection; any other value copies the
        /// user name and password.
        /// </summary>
        private int m_authenticationType = 0;
        private Exception m_lastException;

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

        public Exception LastException
        {
            get { return m_lastException; }
            set { m_lastException = value; }
        }

        public NodeInformationParser(INodeInformation node)
        {
            this.m_node = node;
        }

        public NodeInformationParser(string contextString)
        {
            this.m_contextString = contextString;
        }

        /// <summary>
        /// The node's Context is read again on every call rather than cached, so each caller sees
        /// the node's current value.
        /// </summary>
        private string GetContextString()
        {
            if (this.m_node != null)
            {
                return this.m_node.Context;
            }
            else
            {
                return this.m_contextString;
            }
        }

        /// <summary>
        /// Returns true once every step succeeds; on an exception it returns false, but fields set
        /// before the failing step keep their values.
        /// </summary>
        public bool ExtractBasicNodeData()
        {
            try
            {
                m_nodeType = GetNodeType(GetContextString());
                m_nodeShortType = GetShortTypeFromNodeType(m_nodeType);

                m_server = ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.ServerName;

                // The database from the connection options is only a fallback; a database named in
                // the node path overwrites it below.
                int databaseItem = Array.IndexOf(ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.AdvancedOptions.AllKeys, KEY_DATABASE);
                if (databaseItem > -1)
                {
                    string[] databaseNames = ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.AdvancedOptions.GetValues(KEY_DATABASE);
                    if (databaseNames != null)
                    {
                        // Only the first value stored under the key is used.
                        m_database = databaseNames[0];
                    }
                }

                m_authenticationType = ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.AuthenticationType;
                if (!m_authenticationType.Equals(0))
                {
                    m_username = ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.UserName;
                    m_password = ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.Password;
                }

                // Server nodes and nodes whose type could not be found skip path parsing, so the
                // database stays whatever the connection supplied.
                if (m_nodeType != "Server" && !String.IsNullOrEmpty(m_nodeType))
                {
                    int indexOfDatabase = GetContextString().IndexOf("]/Database[@Name='");
                    if (indexOfDatabase != -1)
                    {
                        m_database = GetContextString();
                        // 18 is the length of "]/Database[@Name='", so the substring starts at the
                        // name; the next line cuts at the following quote, e.g.
                        // "Server[@Name='s']/Database[@Name='Sales']/Table[...]" gives "Sales".
                        m_database = m_database.Substring(m_database.IndexOf("]/Database[@Name='") + 18);
                        m_database = m_database.Substring(0, StringUtility.IndexOf(m_database, "'"));

                        //when is database type, doesn't have schema
                        if (m_nodeType != "Database" && StringUtility.IndexOf(GetContextString(), "' and @Schema='") > -1)
                        {
                            // 15 is the length of "' and @Schema='", so the substring starts at
                            // the schema name, which the next line ends at its closing quote.
                            m_schema = GetContextString().Substring(StringUtility.IndexOf(GetContextString(), "' and @Schema='") + 15);
                            m_schema = m_schema.Substring(0, StringUtility.IndexOf(m_schema, "'"));
                            // The item name is only extracted when a schema clause was found, so
                            // Name stays null for nodes without one.
                            m_name = ExtractItemName(m_nodeShortType);
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                LastException = ex;
                LogHelper.LogException(ERR_PARSING, ex);
            }

            return false;
        }

        /// <summary>
        /// Accepts both long and short type names; for any other type the pattern stays empty,
        /// which has no ItemName group, so the group never succeeds and an empty string is
        /// returned.
        /// </summary>
        private string ExtractItemName(string type)
        {
            String regex = String.Empty;
            switch (type)
            {
                case "Table":
                    regex = REGEX_TABLE;
                    break;
                case "StoredProcedure":
                case "Procedure":
                    regex = REGEX_STORED_PROCEDURE;
                    break;
                case "View":
                    regex = REGEX_VIEW;
                    break;
                case "Function":
                case "UserDefinedFunction":
                    regex = REGEX_USER_DEFINED_FUNCTION;
                    break;
                case "AggregateFunction":
                case "UserDefinedAggregate":
                case "Aggregate":
                    regex = REGEX_USER_DEFINED_AGGREGATE;
                    break;
            }

            Regex myRegObj = new Regex(regex);

            MatchCollection matches = myRegObj.Matches(GetContextString());
            // Only the first match whose ItemName group succeeded is returned.
            foreach (Match match in matches)
            {
                if (match.Groups != null
                     && match.Groups[REGEX_GROUP_NAME].Success)
                {
                    string result = CleanupEscapeCharacters(match.Groups[REGEX_GROUP_NAME].ToString());
                    return result;
                }
            }

            return String.Empty;
        }

        private string CleanupEscapeCharacters(string stringToClean)
        {
            // Quoted names double any embedded quote, so a captured O''Brien becomes O'Brien.
            return stringToClean.Replace("''", "'");
        }

        /// <summary>
        /// Finds the type of the last path segment, masking quoted text first so that slashes
        /// inside object names do not split the path.
        /// </summary>
        public static string GetNodeType(string contextInfo)
        {
            // Matches each single-quoted run holding at least one character; an empty pair '' is
            // not matched.
            Regex rxGetString = new Regex(@"['][^']+[']");
            MatchCollection matches = rxGetString.Matches(contextInfo);

            //get quoted substring for replacing / with no's
            if (matches != null && matches.Count > 0)
            {
                //matches are sorted by index in returned results
                for (int i = matches.Count - 1; i >= 0; i--)
                {
                    Match m = matches[i];
                    if (m.Index == 0)
                    {
                        // A match at index 0 has no prefix to keep; the remainder is appended only
                        // when the match is not the whole string.
                        contextInfo = StringUtility.Format(@"${0}$", i) +
                                     ((contextInfo.Length != m.Length) ? contextInfo.Substring(m.Length) : "");
                    }
                    else
                    {
                        contextInfo =
                            contextInfo.Substring(0, m.Index) +
                            StringUtility.Format(@"${0}$", i) +
                            ((contextInfo.Length != m.Index + m.Length) ? contextInfo.Substring(m.Index + m.Length) : "");
                    }
                }
            }

            // With names masked, every remaining slash separates two path segments.
            string[] objectPaths = contextInfo.Split('/');

            //replace no's
            for (int i = 0; i < objectPaths.Length; i++)
            {
                string current = objectPaths[i];
                // Each $j$ token is swapped back for its original quoted text, restoring the
                // segment.
                for (int j = 0; j < matches.Count; j++)
                {
                    current = current.Replace(StringUtility.Format(@"${0}$", j), matches[j].Value);
                }
                objectPaths[i] = current;
            }

            string result = null;
            // The type is the segment text before its first bracket, e.g. "Table[@Name='t' and
            // @Schema='dbo']" gives "Table"; a segment without brackets is used whole.
            if (!objectPaths[objectPaths.Length - 1].Contains("["))
            {
                result = objectPaths[objectPaths.Length - 1];
            }
            else
            {
                result = objectPaths[objectPaths.Length - 1].Substring(0, StringUtility.IndexOf(objectPaths[objectPaths.Length - 1], "["));
            }

            // A Folder segment is qualified by the type of the segment before it and, when
            // present, by its @Type value.
            if (result == "Folder")
            {
                string lastPath = objectPaths[objectPaths.Length - 1];
                if (!objectPaths[objectPaths.Length - 2].Contains("["))
                {
                    result = objectPaths[objectPaths.Length - 2] + "_" + result;
                }
                else
                {
                    result = objectPaths[objectPaths.Length - 2].Substring(0,
                        StringUtility.IndexOf(objectPaths[objectPaths.Length - 2], "[")) + "_" + result;
                }

                if (lastPath.Contains("@Type"))
                {
                    // 7 is the length of "@Type='", and the value runs to the segment's last
                    // quote, e.g. "Database[@Name='d']/Folder[@Type='Tables']" gives
                    // "Database_Folder_Tables".
                    result = result + "_" + lastPath.Substring(StringUtility.IndexOf(lastPath, "@Type") + 7, lastPath.LastIndexOf("'") - StringUtility.IndexOf(lastPath, "@Type") - 7);
                }
            }

            return result;
        }

        /// <summary>
        /// Maps long type names to the short forms used by ExtractItemName; Table, View, Column and
        /// any unlisted type come back unchanged.
        /// </summary>
        public static string GetShortTypeFromNodeType(String nodeType)
        {
            switch (nodeType)
            {
                case "Table":
                case "View":
                case "Column":
                    break;
                case "StoredProcedure":
                    return "Procedure";
                case "UserDefinedFunction":
                    return "Function";
                case "AggregateFunction":
                    return "Aggregate";
                case "Param":
                    return "Parameter";
            }

            return nodeType;
        }

        /// <summary>
        /// Reads the context string directly, so it does not depend on ExtractBasicNodeData having
        /// run first.
        /// </summary>
        public String ExtractTableName()
        {
            String regex = REGEX_TABLE;
            return ExtractItemNameByRegEx(regex);
        }

        /// <summary>
        /// Returns the view name from the context path, or an empty string when the path has no
        /// view segment.
        /// </summary>
        public String ExtactView()
        {
            String regex = REGEX_VIEW;
            return ExtractItemNameByRegEx(regex);
        }

        /// <summary>
        /// Returns the column name using the "']"-terminated pattern, or an empty string when
        /// absent.
        /// </summary>
        public String ExtractColumnName()
        {
            String regex = REGEX_COLUMN_NAME;
            return ExtractItemNameByRegEx(regex);
        }

        /// <summary>
        /// Returns the parameter name from a Param segment, or an empty string when absent.
        /// </summary>
        public String ExtractParameterName()
        {
            String regex = REGEX_PARAMETER_NAME;
            return ExtractItemNameByRegEx(regex);
        }

        public String ExtractStoredProcedure()
        {
            String regex = REGEX_STORED_PROCEDURE;
            return ExtractItemNameByRegEx(regex);
        }

        public String ExtractStoredProcedureOrFunction()
        {
            string regex = string.Empty;
            // Checks the live node's context or the stored string; anything without
            // "/StoredProcedure" is treated as a function.
            if (GetContextString().Contains(@"/StoredProcedure"))
            {
                regex = REGEX_STORED_PROCEDURE; 
            }
            else
            {
                regex = REGEX_USER_DEFINED_FUNCTION;
            }
            return ExtractItemNameByRegEx(regex);
        }

        public String ExtractFunction()
        {
            String regex = REGEX_USER_DEFINED_FUNCTION;
            return ExtractItemNameByRegEx(regex);
        }

        /// <summary>
        /// Returns the user-defined aggregate name, or an empty string when the path has none.
        /// </summary>
        public String ExtractAggregate()
        {
            String regex = REGEX_USER_DEFINED_AGGREGATE;
            return ExtractItemNameByRegEx(regex);
        }

        /// <summary>
        /// Same first-successful-match logic as ExtractItemName, but any exception is logged and an
        /// empty string returned instead of propagating.
        /// </summary>
        private string ExtractItemNameByRegEx(string regexForElement)
        {
            try
            {
                Regex myRegObj = new Regex(regexForElement);
                MatchCollection matches = myRegObj.Matches(GetContextString());
                foreach (Match match in matches)
                {
                    if (match.Groups != null
                         && match.Groups[REGEX_GROUP_NAME].Success)
                    {
                        string result = CleanupEscapeCharacters(match.Groups[REGEX_GROUP_NAME].ToString());
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error extracting object name", ex);
            }

            return String.Empty;
        }

        internal static string ExtractNodeSchema(string contextInfo)
        {
            try
            {
                Regex rxGetString = new Regex(@"@Schema=['][^']+[']");
                Regex rxHelper = new Regex(@"(?<=')(.*?)(?=')");

                MatchCollection matches = rxGetString.Matches(contextInfo);
                //quoted sub string could be only one element
                if (matches != null && matches.Count > 0)
                {
                    string str = matches[0].Value;
                    MatchCollection tmpMatches = rxHelper.Matches(str);
                    if (matches != null && matches.Count > 0)
                    {
                        str = tmpMatches[0].Value.Replace("'", "");
                        return str;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and the method falls through to return an empty string.
                LogHelper.LogException("Error ExtractNodeSchema", ex);
            }

            return string.Empty;
        }
    }
}
