/*
 * Turns an SSMS Object Explorer context path, taken from an INodeInformation or a raw string, into
 * node type, short type, database, schema and object name, and pairs these with the server,
 * database and credentials of the currently active window's connection. ExtractBasicNodeData fills
 * the fields behind the read-only properties, returning false and recording LastException on any
 * exception. GetNodeType, GetShortTypeFromNodeType and ExtractNodeSchema are static and work on a
 * path string alone, while the Extract methods apply one named-group regex to the current path and
 * return the first name found or an empty string.
 */
using System;
using System.Text.RegularExpressions;

using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

using SelsaRen.Refactor.Ssms.SsmsLibrary;

namespace SelsaRen.Refactor.Ssms
{
    /// <summary>
    /// Parse node information string.
    /// </summary>
    /// <remarks>
    /// 
    /// Contextual information on the specific node is available through the INodeInformation.Context property. 
    /// The context attribute is presented using a Path Description attribute and represents context sensitive 
    /// information on the specific location you clicked. Examples of information include, what type of object 
    /// it is, what schema owns it, etc.
    /// 
    /// Node path formats:
    /// ..........................
    /// * General
    /// Format:     {NodeType}/{Type}[@Attribute='value']
    /// Example:    Server/Folder[@Type='Folders']
    /// 
    /// ..........................
    /// * Object
    /// Format:     {NodeType}/{Type}[@{Name|Schema}='value'][@{Name|Schema}='value']
    /// Example:    Server/Folder[@Type='Folders']/Table[@Name='dt props' and @Schema='dbo']
    /// 
    /// ..........................
    /// * Column
    /// Format:     {NodeType}/{Type}[@Attribute='value']/{Type}[@{Name|Schema}='value'][@{Name|Schema}='value']/{Type}[@Name='value']
    /// Example:    Server/Folder[@Type='Folders']/Table[@Name='dt props' and @Schema='dbo']/Folder[@Type='Columns']/Column[@Name='Col01']
    /// 
    /// ..........................
    /// * Stored Procedure
    /// Format:     {NodeType}/{Type}[@Attribute='value']/{Type}[@{Name|Schema}='value'][@{Name|Schema}='value']
    /// Example:    Server/Folder[@Type='Folders']/StoredProcedure[@Name='Procedure_name' and @Schema='dbo']
    /// 
    /// ..........................
    /// * Parameter
    /// Format:     {NodeType}/{Type}[@Attribute='value']/{Type}[@{Name|Schema}='value'][@{Name|Schema}='value']/{Type}[@Name='value']
    /// Sample:     Server/Folder[@Type='Folders']/StoredProcedure[@Name='Procedure_Name' and @Schema='dbo']/Param[Name='parameter_name']
    /// 
    /// </remarks>
    internal class NodeInformationParser
    {
        #region Constants
        /// <summary>
        /// Exact, case-sensitive key looked up among the active connection's AdvancedOptions keys.
        /// </summary>
        private const string KEY_DATABASE = "DATABASE";
        /// <summary>
        /// Authentication type for which user name and password are not read; any other value
        /// copies both.
        /// </summary>
        private const int AUTHENTICATION_TYPE_WINDOWS = 0;
        #endregion

        private const string ERR_PARSING = "Unable to parse node data";

        #region Regular Expressions
        private const string REGEX_TABLE = @"(?:Table\[\@Name\=\')(?<ItemName>.*)(?:\' and \@Schema)";
        private const string REGEX_VIEW = @"(?:View\[\@Name\=\')(?<ItemName>.*)(?:\' and \@Schema)";
        private const string REGEX_STORED_PROCEDURE = @"(?:StoredProcedure\[\@Name\=\')(?<ItemName>.*)(?:\' and \@Schema)";
        private const string REGEX_USER_DEFINED_FUNCTION = @"(?:UserDefinedFunction\[\@Name\=\')(?<ItemName>.*)(?:\' and \@Schema)";
        private const string REGEX_USER_DEFINED_AGGREGATE = @"(?:UserDefinedAggregate\[\@Name\=\')(?<ItemName>.*)(?:\' and \@Schema)";
        private const string REGEX_COLUMN_NAME = @"(?:Column\[\@Name\=\')(?<ItemName>.*)(?:\'\])";
        private const string REGEX_PARAMETER_NAME = @"(?:Param\[\@Name\=\')(?<ItemName>.*)(?:\'\])";

        private const string REGEX_GROUP_NAME = @"ItemName";
        #endregion

        #region Privates
        /// <summary>
        /// Null when built from a raw string; when set, its Context takes precedence over
        /// m_contextString.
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
        private int m_authenticationType;
        #endregion //Privates

        #region Public properties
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
        /// Set by ExtractBasicNodeData on failure and not cleared by a later success; the other
        /// extract methods only log their errors.
        /// </summary>
        private Exception m_lastException;
        /// <summary>
        /// Returns last exception
        /// </summary>
        public Exception LastException
        {
            get { return m_lastException; }
            set { m_lastException = value; }
        }
        #endregion

        private string m_contextString = "";

        public NodeInformationParser(INodeInformation node)
        {
            m_node = node;
        }

        public NodeInformationParser(string contextString)
        {
            m_contextString = contextString;
        }

        /// <summary>
        /// Every parser method reads the path through here, so with a node the Context property is
        /// re-read on each call.
        /// </summary>
        private string GetContextString()
        {
            if (m_node != null)
            {
                return m_node.Context;
            }
            else
            {
                return m_contextString;
            }
        }

        /// <summary>
        /// Extracts node information into member variables. Do not use before model connection has been initialized.
        /// </summary>
        public bool ExtractBasicNodeData()
        {
            // Node type is computed first because it decides below whether schema and name are cut
            // from the path; an exception from the SSMS services or any substring step lands in
            // the catch and yields false.
            try
            {
                m_nodeType = GetNodeType(GetContextString());
                m_nodeShortType = GetShortTypeFromNodeType(m_nodeType);

                // Server, database and credentials come from the connection of the currently
                // active SSMS window, not from the clicked node's path.
                m_server = ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.ServerName;
                // The key is checked in AllKeys first; when present, only the first of its values
                // is kept as the database.
                int dbIndex = Array.IndexOf(ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.AdvancedOptions.AllKeys, KEY_DATABASE);
                if (dbIndex > -1)
                {
                    string[] matches = ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.AdvancedOptions.GetValues(KEY_DATABASE);
                    if (matches != null) m_database = matches[0];
                }
                m_authenticationType = ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.AuthenticationType;
                // For any type other than AUTHENTICATION_TYPE_WINDOWS both user name and password
                // are copied; otherwise they stay null on a fresh parser.
                if (!m_authenticationType.Equals(AUTHENTICATION_TYPE_WINDOWS))
                {
                    m_username = ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.UserName;
                    m_password = ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.Password;
                }

                // The database from the path overrides the one from the connection options for any
                // node below the server whose path has a database segment.
                if (m_nodeType != "Server" && !string.IsNullOrEmpty(m_nodeType) && GetContextString().Contains("]/Database[@Name='"))
                {
                    // Takes everything after the database marker, which the condition above
                    // guarantees is present.
                    m_database = GetContextString().Substring(GetContextString().IndexOf("]/Database[@Name='") + "]/Database[@Name='".Length);
                    // A Database node needs only the name; deeper nodes also get schema and object
                    // name from the same path remainder.
                    if (m_nodeType != "Database")
                    {
                        m_schema = m_database;
                        m_name = m_database;
                        // Trace: the remainder db1']/Table[@Name='T' and @Schema='dbo'] is cut at
                        // its first quote, giving db1.
                        m_database = m_database.Substring(0, StringUtility.IndexOf(m_database, "'"));
                        
                        // Schema is the text between the first ' and @Schema=' after the database
                        // segment and the next quote, so that remainder gives dbo; for a column
                        // path this is the owning table's schema.
                        m_schema = m_schema.Substring(StringUtility.IndexOf(m_schema, "' and @Schema='") + "' and @Schema='".Length);
                        m_schema = m_schema.Substring(0, StringUtility.IndexOf(m_schema, "'"));

                        // The name comes from ExtractItemName by short type, not from the
                        // remainder; types without a case there, such as Column or Parameter, get
                        // an empty name.
                        m_name = ExtractItemName(m_nodeShortType);
                    }
                    else
                    {
                        m_database = m_database.Substring(0, StringUtility.IndexOf(m_database, "'"));
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // The failure is both kept for the caller and logged; fields assigned before the
                // throw keep their new values.
                LastException = ex;
                LogHelper.LogException(ERR_PARSING, ex);
            }
            return false;
        }

        /// <summary>
        /// Maps a short or full type to its object pattern, so Procedure and StoredProcedure, or
        /// Function and UserDefinedFunction, select the same regex; with no catch here, regex
        /// errors reach ExtractBasicNodeData.
        /// </summary>
        private string ExtractItemName(string type)
        {
            string regexForElement = "";
            switch (type)
            {
                case "Table":
                    regexForElement = REGEX_TABLE;
                    break;
                case "StoredProcedure":
                case "Procedure":
                    regexForElement = REGEX_STORED_PROCEDURE;
                    break;
                case "View":
                    regexForElement = REGEX_VIEW;
                    break;
                case "Function":
                case "UserDefinedFunction":
                    regexForElement = REGEX_USER_DEFINED_FUNCTION;
                    break;
                case "AggregateFunction":
                case "UserDefinedAggregate":
                case "Aggregate":
                    regexForElement = REGEX_USER_DEFINED_AGGREGATE;
                    break;
            }
            // An unmatched type leaves the pattern empty; an empty regex has no ItemName group, so
            // no match succeeds and an empty string is returned.
            Regex reg = new Regex(regexForElement);
            MatchCollection matches = reg.Matches(GetContextString());

            foreach (Match match in matches)
                if (match.Groups != null && match.Groups[REGEX_GROUP_NAME].Success)
                {
                    String strippedMatch = CleanupEscapeCharacters(match.Groups[REGEX_GROUP_NAME].ToString());
                    return strippedMatch;
                }

            return "";
        }

        /// <summary>
        /// Removes escape characters from parsed string
        /// </summary>
        /// <param name="stringToClean">String to clean</param>
        /// <returns>Parsed string without escape characters</returns>
        private string CleanupEscapeCharacters(string stringToClean)
        {
            // Collapses doubled single quotes, the escaped form of a quote inside a quoted value,
            // so O''Brien becomes O'Brien.
            return stringToClean.Replace("''", "'");
        }

        public static string GetNodeType(string contextInfo)
        {
            // Each quoted value is swapped for a numbered placeholder before splitting, so a slash
            // inside a value such as 'a/b' cannot break the path into segments.
            Regex replacer = new Regex("['][^']+[']");
            MatchCollection matches = replacer.Matches(contextInfo);
            if (matches != null && matches.Count > 0)
            {
                // Working from the last match backwards keeps each earlier match's Index valid, as
                // only text after it changes length; a match at index 0 has no prefix and is
                // handled separately.
                for (int i = matches.Count - 1; i >= 0; i--)
                {
                    Match m = matches[i];
                    if (m.Index == 0)
                    {
                        string contextStart = StringUtility.Format("${0}$", i);
                        contextInfo = contextStart + (contextInfo.Length != m.Length ? contextInfo.Substring(m.Length) : "");
                        continue;
                    }
                    string startContext = contextInfo.Substring(0, m.Index);
                    string midContext = StringUtility.Format("${0}$", i);
                    contextInfo = startContext + midContext + (contextInfo.Length != m.Index + m.Length ? contextInfo.Substring(m.Index + m.Length) : "");
                }
            }

            // Splits only on slashes outside quotes, then restores placeholder j with
            // matches[j].Value in every segment.
            string[] split = contextInfo.Split('/');
            for (int i = 0; i < split.Length; i++)
            {
                string splitItem = split[i];
                for (int j = 0; j < matches.Count; j++)
                {
                    splitItem = splitItem.Replace(StringUtility.Format("${0}$", j), matches[j].Value);
                }
                split[i] = splitItem;
            }

            string ret = null;
            // The element name is the segment text before the first '[', or the whole segment when
            // it has no predicate, as with a bare Server.
            if (!split[split.Length - 1].Contains("["))
            {
                ret = split[split.Length - 1];
            }
            else
            {
                ret = split[split.Length - 1].Substring(0, StringUtility.IndexOf(split[split.Length - 1], "["));
            }

            // Folder alone is ambiguous, so the parent's element name is prefixed, e.g.
            // Table[...]/Folder[@Type='Columns'] gives Table_Folder_Columns.
            if (ret == "Folder")
            {
                String lastItem = split[split.Length - 1];
                if (!split[split.Length - 2].Contains("["))
                {
                    ret = split[split.Length - 2] + "_" + ret;
                }
                else
                {
                    ret = split[split.Length - 2].Substring(0, StringUtility.IndexOf(split[split.Length - 2], "[")) + "_" + ret;
                }

                if (lastItem.Contains("@Type"))
                {
                    // The @Type value starts two characters after @Type, skipping =', and runs to
                    // the segment's last quote, so Folder[@Type='Folders'] contributes Folders.
                    ret = ret + "_" + lastItem.Substring(StringUtility.IndexOf(lastItem, "@Type") + "@Type".Length + 2, lastItem.LastIndexOf("'") - StringUtility.IndexOf(lastItem, "@Type") - "@Type".Length - 2);
                }

            }
            return ret;
        }

        /// <summary>
        /// Maps element names to the short forms ExtractItemName also accepts, e.g. StoredProcedure
        /// to Procedure and Param to Parameter; anything else passes through unchanged.
        /// </summary>
        public static string GetShortTypeFromNodeType(string nodeType)
        {
            switch (nodeType)
            {
                case "Table":
                case "View":
                case "Column":
                    return nodeType;
                // Special case with procedure.Short name is Procedure but context is StoredProcedure
                case "StoredProcedure":
                    return "Procedure";
                case "UserDefinedFunction":
                    return "Function";
                case "AggregateFunction":
                    return "Aggregate";
                case "Param":
                    return "Parameter";
                default:
                    return nodeType;
            }
        }

        /// <summary>
        /// These wrappers differ only in the pattern handed to ExtractItemNameByRegEx, each applied
        /// to the current path.
        /// </summary>
        public string ExtractTableName()
        {
            string regexForElement = REGEX_TABLE;
            return ExtractItemNameByRegEx(regexForElement);
        }

        public string ExtactView()
        {
            string regexForElement = REGEX_VIEW;
            return ExtractItemNameByRegEx(regexForElement);
        }

        public string ExtractColumnName()
        {
            string regexForElement = REGEX_COLUMN_NAME;
            return ExtractItemNameByRegEx(regexForElement);
        }

        public string ExtractParameterName()
        {
            string regexForElement = REGEX_PARAMETER_NAME;
            return ExtractItemNameByRegEx(regexForElement);
        }

        public string ExtractStoredProcedure()
        {
            string regexForElement = REGEX_STORED_PROCEDURE;
            return ExtractItemNameByRegEx(regexForElement);
        }

        public string ExtractStoredProcedureOrFunction()
        {
            string regexForElement = string.Empty;
            // Anything without "/StoredProcedure" is treated as a function.
            if (GetContextString().Contains("/StoredProcedure"))
            {
                regexForElement = REGEX_STORED_PROCEDURE;
            }
            else
            {
                regexForElement = REGEX_USER_DEFINED_FUNCTION;
            }
            return ExtractItemNameByRegEx(regexForElement);
        }

        public string ExtractFunction()
        {
            string regexForElement = REGEX_USER_DEFINED_FUNCTION;
            return ExtractItemNameByRegEx(regexForElement);
        }

        public string ExtractAggregate()
        {
            string regexForElement = REGEX_USER_DEFINED_AGGREGATE;
            return ExtractItemNameByRegEx(regexForElement);
        }

        /// <summary>
        /// Returns the first successful ItemName capture with doubled quotes collapsed, or an empty
        /// string when nothing matches or the regex work throws.
        /// </summary>
        private string ExtractItemNameByRegEx(string regexForElement)
        {
            try
            {
                Regex reg = new Regex(regexForElement);
                MatchCollection matches = reg.Matches(GetContextString());

                foreach (Match match in matches)
                    if (match.Groups != null && match.Groups[REGEX_GROUP_NAME].Success)
                    {
                        string strippedMatch = CleanupEscapeCharacters(match.Groups[REGEX_GROUP_NAME].ToString());
                        return strippedMatch;
                    }
            }
            catch (Exception ex)
            {
                // Errors are only logged; LastException is left untouched.
                LogHelper.LogException("Error extracting object name", ex);
            }
            return string.Empty;
        }

        internal static string ExtractNodeSchema(string contextInfo)
        {
            try
            {
                // The first regex isolates @Schema='...'; the second, using lookbehind and
                // lookahead, takes the text between that pair of quotes.
                Regex schemaInfoReplacer = new Regex("@Schema=['][^']+[']");
                Regex valueReplacer = new Regex("(?<=')(.*?)(?=')");
                MatchCollection matches = schemaInfoReplacer.Matches(contextInfo);
                if (matches != null && matches.Count > 0)
                {
                    string schemaMatch = matches[0].Value;
                    MatchCollection valMatches = valueReplacer.Matches(schemaMatch);
                    if (matches != null && matches.Count > 0)
                    {
                        schemaMatch = valMatches[0].Value.Replace("'", "");
                        return schemaMatch;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error ExtractNodeSchema", ex);
            }
            return "";
        }
    }

}
