using System;
using System.Text.RegularExpressions;
using SelsaRen.SourceControl.SC;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

namespace SelsaRen.SourceControl.Ssms
{
    /// <summary>
    /// Class for parsing node information 
    /// </summary>
    public class NodeInformationParser
    {
        #region Constants

        private const string KEY_DATABASE = "DATABASE";
        private const string REGEX_TABLE = @"(?:Table\[\@Name\=\')(?<ItemName>.*)(?:\' and \@Schema)";
        private const string REGEX_TRIGGER = @"(?:Trigger\[\@Name\=\')(?<ItemName>.*)(?:\')";
        private const string REGEX_VIEW = @"(?:View\[\@Name\=\')(?<ItemName>.*)(?:\' and \@Schema)";
        private const string REGEX_STORED_PROCEDURE = @"(?:StoredProcedure\[\@Name\=\')(?<ItemName>.*)(?:\' and \@Schema)";
        private const string REGEX_USER_DEFINED_FUNCTION = @"(?:UserDefinedFunction\[\@Name\=\')(?<ItemName>.*)(?:\' and \@Schema)";
        private const string REGEX_USER_DEFINED_AGGREGATE = @"(?:UserDefinedAggregate\[\@Name\=\')(?<ItemName>.*)(?:\' and \@Schema)";
        private const string REGEX_COLUMN_NAME = @"(?:Column\[\@Name\=\')(?<ItemName>.*)(?:\'\])";
        private const string REGEX_PARAMETER_NAME = @"(?:Param\[\@Name\=\')(?<ItemName>.*)(?:\'\])";
        private const string REGEX_GROUP_NAME = "ItemName";

        #endregion

        private readonly INodeInformation m_node;
        private string m_username;
        private string m_password;
        private string m_server;
        private string m_database;
        private string m_schema;
        private string m_name;
        private string m_nodeType;
        private string m_nodeShortType;
        private int m_authenticationType;
        private Exception m_lastException;
        /// <summary>
        /// Stays empty when the instance is built from a node; GetContextString then reads the
        /// node's Context instead.
        /// </summary>
        private readonly string m_contextString = string.Empty;

        /// <summary>
        /// Gets the username for SQL authentication type
        /// </summary>
        public string Username
        {
            get { return m_username; }
        }

        /// <summary>
        /// Gets the password for SQL authentication type
        /// </summary>
        public string Password
        {
            get { return m_password; }
        }

        /// <summary>
        /// Gets the server name 
        /// </summary>
        public string Server
        {
            get { return m_server; }
        }

        /// <summary>
        /// Gets the database name 
        /// </summary>
        public string Database
        {
            get { return m_database; }
        }

        /// <summary>
        /// Gets the schema name 
        /// </summary>
        public string Schema
        {
            get { return m_schema; }
        }

        /// <summary>
        /// Gets the item name 
        /// </summary>
        public string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// Gets the type for node from Object Explorer
        /// </summary>
        public string NodeType
        {
            get { return m_nodeType; }
        }

        /// <summary>
        /// Gets the exception with data if the node data extraction failed
        /// </summary>
        public Exception LastException
        {
            get { return m_lastException; }
            set { m_lastException = value; }
        }

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="NodeInformationParser"/> class
        /// </summary>
        /// <param name="node">Node info (should be parsed)</param>
        public NodeInformationParser(INodeInformation node)
        {
            m_node = node;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NodeInformationParser"/> class
        /// </summary>
        /// <param name="contextString">Context info (should be parsed)</param>
        public NodeInformationParser(string contextString)
        {
            m_contextString = contextString;
        }

        #endregion

        /// <summary>
        /// A node passed to the constructor takes precedence over the context string.
        /// </summary>
        private string GetContextString()
        {
            return m_node != null ? m_node.Context : m_contextString;
        }

        #region Methods

        /// <summary>
        /// Extracts basic node data (server, database, node type) from the context 
        /// </summary>
        /// <returns>True if the extraction was successful, and false otherwise</returns>
        public bool ExtractBasicNodeData()
        {
            try
            {
                m_nodeType = GetNodeType(GetContextString());
                m_nodeShortType = GetShortTypeFromNodeType(m_nodeType);
                
                // Server and the initial database come from the active window's connection, not
                // from the context string.
                m_server = ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.ServerName;

                // The DATABASE option is read only when present, and only its first value is used.
                // A database found in the context below replaces it.
                if (Array.IndexOf(ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.AdvancedOptions.AllKeys, KEY_DATABASE) > -1)
                {
                    string[] onlyValuesForKey = ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.AdvancedOptions.GetValues(KEY_DATABASE);
                    if (onlyValuesForKey != null) m_database = onlyValuesForKey[0];
                }

                m_authenticationType = ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.AuthenticationType;
                // Credentials are copied only for a nonzero authentication type. Otherwise
                // Username and Password keep their previous values, which are null on a new
                // instance.
                if (!(m_authenticationType.Equals(0)))
                {
                    m_username = ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.UserName;
                    m_password = ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.Password;
                }

                // An empty node type, which an empty context yields, is handled like a Server
                // node, so only connection data is set.
                if (m_nodeType != "Server" && !string.IsNullOrEmpty(m_nodeType))
                {
                    // 18 is the length of ]/Database[@Name=', so the result starts at the database
                    // name, e.g. Sales']/Table[@Name='Orders' and @Schema='dbo'].
                    m_database = GetContextString().Substring(GetContextString().IndexOf("]/Database[@Name='") + 18);

                    if (m_nodeType != "Database")
                    {
                        m_schema = m_database;
                        m_name = m_database;
                        // From that tail, the database is the text up to the first quote (Sales).
                        // The schema is the text after the first ' and @Schema=' up to the next
                        // quote (dbo), and 15 is that marker's length. The name comes from the
                        // type-specific pattern (Orders).
                        m_database = m_database.Substring(0, SelsaRen.SourceControl.SC.Utility.StringUtility.IndexOf(m_database,"'"));
                        m_schema = m_schema.Substring(SelsaRen.SourceControl.SC.Utility.StringUtility.IndexOf(m_schema,"' and @Schema='") + 15);
                        m_schema = m_schema.Substring(0, SelsaRen.SourceControl.SC.Utility.StringUtility.IndexOf(m_schema,"'"));
                        m_name = ExtractItemName(m_nodeShortType);
                    }
                    else
                    {
                        m_database = m_database.Substring(0, SelsaRen.SourceControl.SC.Utility.StringUtility.IndexOf(m_database,"'"));
                    }
                }
                
                return true;
            }
            catch (Exception ex)
            {
                LastException = ex;
                LogHelper.LogException("Unable to parse node data", ex);
            }

            return false;
        }

        /// <summary>
        /// Extracts the item name from the context string
        /// </summary>
        /// <param name="type">Type which will be extracted</param>
        /// <returns>Extracted item name</returns>
        string ExtractItemName(string type)
        {
            string REGEX_FOR_ELEMENT = "";
            // Both long node types and the short forms from GetShortTypeFromNodeType are accepted.
            // Any other type, such as Column or Param, leaves the pattern empty; an empty pattern
            // has no ItemName group, so string.Empty is returned.
            switch (type)
            {
                case "Trigger": REGEX_FOR_ELEMENT = REGEX_TRIGGER;
                    break;
                case "Table": REGEX_FOR_ELEMENT = REGEX_TABLE;
                    break;
                case "StoredProcedure":
                case "Procedure": REGEX_FOR_ELEMENT = REGEX_STORED_PROCEDURE;
                    break;
                case "View": REGEX_FOR_ELEMENT = REGEX_VIEW;
                    break;
                case "Function":
                case "UserDefinedFunction": REGEX_FOR_ELEMENT = REGEX_USER_DEFINED_FUNCTION;
                    break;
                case "AggregateFunction":
                case "UserDefinedAggregate":
                case "Aggregate": REGEX_FOR_ELEMENT = REGEX_USER_DEFINED_AGGREGATE;
                    break;
            }

            Regex regexCaptureItemName = new Regex(REGEX_FOR_ELEMENT);
            // Only the first successful match is used.
            foreach (Match matchData in regexCaptureItemName.Matches(GetContextString()))
            {
                if ((matchData.Groups != null) && (matchData.Groups[REGEX_GROUP_NAME].Success))
                    return CleanupEscapeCharacters(matchData.Groups[REGEX_GROUP_NAME].ToString());
            }
            return string.Empty;
        }
        /// <summary>
        /// Because sometimes parameters contain a lot of different escaped characters 
        /// we need to replace them for the parameters to work properly.
        /// </summary>
        private static string CleanupEscapeCharacters(string stringToClean)
        {
            // ' should be replaced with '' in the dialog boxes
            return stringToClean.Replace("''", "'");
        }

        public static string GetNodeType(string contextInfo)
        {
            //Using Regex for finding '@Name=' and '@Schema='
            Regex regexForFindingName = new Regex(@"['][^']+[']");
            // Quoted values are hidden before splitting so that a slash inside a name does not
            // split the path. A matched value holds at least one character and no quote.
            MatchCollection nameValue = regexForFindingName.Matches(contextInfo);

            if (nameValue != null && nameValue.Count > 0)
            {
                //We have to replace the items with $0$ for not having problem with slash in name
                for (int i = nameValue.Count - 1; i >= 0; i--)
                {
                    // Working from the last match backwards keeps the Index of earlier matches
                    // valid while the text changes length.
                    Match match = nameValue[i];
                    if (match.Index == 0)
                        contextInfo = SelsaRen.SourceControl.SC.Utility.StringUtility.Format(@"${0}$", i) + (contextInfo.Length != match.Length ? contextInfo.Substring(match.Length) : "");
                    else
                        contextInfo = contextInfo.Substring(0, match.Index) + SelsaRen.SourceControl.SC.Utility.StringUtility.Format(@"${0}$", i) + (contextInfo.Length != match.Index + match.Length ? contextInfo.Substring(match.Index + match.Length) : "");
                }
            }

            //Split string between '/'
            string[] splitString = contextInfo.Split('/');

            //Replace '$'(Previous replaced item) with past value
            for (int i = 0; i < splitString.Length; i++)
            {
                string item = splitString[i];
                // Placeholders are restored in each segment. $1$ never matches inside $10$ because
                // of its closing $.
                for (int j = 0; j < nameValue.Count; j++)
                {
                    item = item.Replace(SelsaRen.SourceControl.SC.Utility.StringUtility.Format(@"${0}$", j), nameValue[j].Value);
                }
                splitString[i] = item;
            }

            //Gets the node type
            string type;
            // Without a bracket the whole segment is the type; otherwise the type is the text
            // before the first [.
            if (!(splitString[splitString.Length - 1].Contains("[")))
            {
                type = splitString[splitString.Length - 1];
            }
            else
            {
                type = splitString[splitString.Length - 1].Substring(0, SelsaRen.SourceControl.SC.Utility.StringUtility.IndexOf(splitString[splitString.Length - 1],"["));
            }
            //Find the data in the parent folder(If necessary)
            if (type == "Folder")
            {
                string lastItem = splitString[splitString.Length - 1];
                if (!(splitString[splitString.Length - 2].Contains("[")))
                {
                    type = splitString[splitString.Length - 2] + "_" + type;
                }
                else
                {
                    type = splitString[splitString.Length - 2].Substring(0, SelsaRen.SourceControl.SC.Utility.StringUtility.IndexOf(splitString[splitString.Length - 2],"[")) + "_" + type;
                }
                // 7 is the length of @Type=', so the value runs from there to the segment's last
                // quote.
                if (lastItem.Contains("@Type"))
                    type = type + "_" + lastItem.Substring(SelsaRen.SourceControl.SC.Utility.StringUtility.IndexOf(lastItem,"@Type") + 7, (lastItem.LastIndexOf("'") - SelsaRen.SourceControl.SC.Utility.StringUtility.IndexOf(lastItem,"@Type") - 7));
            }
            return type;
        }

        /// <summary>
        /// Only StoredProcedure, UserDefinedFunction, AggregateFunction and Param are renamed.
        /// Every other value, including null, is returned unchanged.
        /// </summary>
        public static string GetShortTypeFromNodeType(string nodeType)
        {
            switch(nodeType)
            {
                case "Table":
                case "View":
                case "Column":
                    return nodeType;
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
        /// Extracts the table name from the context string
        /// </summary>
        /// <returns>Extracted table name</returns>
        public string ExtractTableName()
        {
            string REGEX_FOR_ELEMENT = REGEX_TABLE;
            
            return ExtractItemNameByRegEx(REGEX_FOR_ELEMENT);
        }

        /// <summary>
        /// Extracts the view name from the context string
        /// </summary>
        /// <returns>Extracted view name</returns>
        public string ExtactView()
        {
            string REGEX_FOR_ELEMENT = REGEX_VIEW;
            
            return ExtractItemNameByRegEx(REGEX_FOR_ELEMENT);
        }

        /// <summary>
        /// Extracts the column name from the context string
        /// </summary>
        /// <returns>Extracted column name</returns>
        public string ExtractColumnName()
        {
            string REGEX_FOR_ELEMENT = REGEX_COLUMN_NAME;
            
            return ExtractItemNameByRegEx(REGEX_FOR_ELEMENT);
        }

        /// <summary>
        /// Extracts the param name from the context string
        /// </summary>
        /// <returns>Extracted parameter name</returns>
        public string ExtractParameterName()
        {
            string REGEX_FOR_ELEMENT = REGEX_PARAMETER_NAME;
            
            return ExtractItemNameByRegEx(REGEX_FOR_ELEMENT);
        }

        /// <summary>
        /// Extracts the stored procedure name from the context string
        /// </summary>
        /// <returns>Extracted stored procedure name</returns>
        public string ExtractStoredProcedure()
        {
            string REGEX_FOR_ELEMENT = REGEX_STORED_PROCEDURE;
            
            return ExtractItemNameByRegEx(REGEX_FOR_ELEMENT);
        }

        /// <summary>
        /// Extracts the stored procedure or function name from the context string
        /// </summary>
        /// <returns>Extracted stored procedure or function name</returns>
        public string ExtractStoredProcedureOrFunction()
        {
            string REGEX_FOR_ELEMENT = string.Empty;
            // Any context without /StoredProcedure is treated as a function.
            if (GetContextString().Contains("/StoredProcedure"))
                REGEX_FOR_ELEMENT = REGEX_STORED_PROCEDURE;
            else
                REGEX_FOR_ELEMENT = REGEX_USER_DEFINED_FUNCTION;
            
            return ExtractItemNameByRegEx(REGEX_FOR_ELEMENT);
        }

        /// <summary>
        /// Extracts the user defined function name from the context string
        /// </summary>
        /// <returns>Extracted function name</returns>
        public string ExtractFunction()
        {
            string REGEX_FOR_ELEMENT = REGEX_USER_DEFINED_FUNCTION;
            
            return ExtractItemNameByRegEx(REGEX_FOR_ELEMENT);
        }

        /// <summary>
        /// Extracts the user defined aggregate name from the context string
        /// </summary>
        /// <returns>Extracted aggregate name</returns>
        public string ExtractAggregate()
        {
            string REGEX_FOR_ELEMENT = REGEX_USER_DEFINED_AGGREGATE;
            
            return ExtractItemNameByRegEx(REGEX_FOR_ELEMENT);
        }

        /// <summary>
        /// Works like ExtractItemName but takes the pattern as given. Errors are logged and yield
        /// string.Empty, as does a context with no match.
        /// </summary>
        private string ExtractItemNameByRegEx(string regexForElement)
        {
            try
            {
                Regex regexCaptureItemName = new Regex(regexForElement);
                foreach (Match matchData in regexCaptureItemName.Matches(GetContextString()))
                {
                    if ((matchData.Groups != null) && (matchData.Groups[REGEX_GROUP_NAME].Success))
                        return CleanupEscapeCharacters(matchData.Groups[REGEX_GROUP_NAME].ToString());
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error extracting object name", ex);
            }
            return string.Empty;
        }

        internal static string ExtractNodeSchema(string contextInfo)
        {
            try
            {
                //Using Regex for finding '@Schema='
                Regex regexForFindingName = new Regex(@"@Schema=['][^']+[']");

                // This lazy match between lookarounds picks the text between the first pair of
                // quotes.
                Regex regexForRemovingParanthess = new Regex(@"(?<=')(.*?)(?=')");
                //Get the @Schema='" parameter
                MatchCollection schemaValue = regexForFindingName.Matches(contextInfo);
                if (schemaValue != null && schemaValue.Count > 0)
                {
                    string valueWithParanthesses = schemaValue[0].Value;
                    //Remove '@Schema' ' and '',leave just the schema
                    MatchCollection valueSchemaWithOthers = regexForRemovingParanthess.Matches(valueWithParanthesses);
                    if (schemaValue != null && schemaValue.Count > 0)
                    {
                        valueWithParanthesses = valueSchemaWithOthers[0].Value.Replace("'", "");
                        return valueWithParanthesses;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error ExtractNodeSchema", ex);
            }
            return "";
        }

        #endregion
    }
}
