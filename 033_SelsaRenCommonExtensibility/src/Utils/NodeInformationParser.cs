/*
 * Reads context paths of the form Server[@Name='S']/Database[@Name='D']/Table[@Name='T' and
 * @Schema='dbo'], where a single quote inside a value is written twice. The text comes either from
 * a string given to the constructor or, when the parser is built from an object, from that
 * object's Context property, read again by reflection on every GetContextString call.
 * ExtractBasicNodeData fills NodeType, Database, Schema and Name. The Extract methods each pull
 * one item name with a fixed regular expression. Parse splits a whole path into NodeContext
 * objects, using a cursor in m_sb and m_currentPosition that Parse, ParseNode, ParseProperties and
 * ParseProperty share.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace SelsaRen.Common.Extensibility.Utils
{
    internal class NodeInformationParser
    {
        #region Constants

        private const string ERR_PARSING = "Unable to parse node data";
        private const string KEY_DATABASE = "DATABASE";
        private const string REGEX_COLUMN_NAME = "(?:Column\\[\\@Name\\=\\')(?<ItemName>.*)(?:\\'\\])";
        private const string REGEX_GROUP_NAME = "ItemName";
        private const string REGEX_INDEX_NAME = "(?:Index\\[\\@Name\\=\\')(?<ItemName>.*)(?:\\'\\])";
        private const string REGEX_PARAMETER_NAME = "(?:Param\\[\\@Name\\=\\')(?<ItemName>.*)(?:\\'\\])";
        private const string REGEX_STORED_PROCEDURE = "(?:StoredProcedure\\[\\@Name\\=\\')(?<ItemName>.*)(?:\\' and \\@Schema)";
        private const string REGEX_TABLE = "(?:Table\\[\\@Name\\=\\')(?<ItemName>.*)(?:\\' and \\@Schema)";
        private const string REGEX_TRIGGER_NAME = "(?:Trigger\\[\\@Name\\=\\')(?<ItemName>.*)(?:\\'\\])";
        private const string REGEX_USER_DEFINED_AGGREGATE = "(?:UserDefinedAggregate\\[\\@Name\\=\\')(?<ItemName>.*)(?:\\' and \\@Schema)";
        private const string REGEX_USER_DEFINED_FUNCTION = "(?:UserDefinedFunction\\[\\@Name\\=\\')(?<ItemName>.*)(?:\\' and \\@Schema)";
        private const string REGEX_VIEW = "(?:View\\[\\@Name\\=\\')(?<ItemName>.*)(?:\\' and \\@Schema)";

        #endregion Constants

        #region Enums

        /// <summary>
        /// States of the character scanner in ParseProperty: before '@', inside the name up to '=',
        /// waiting for the opening quote, and inside the value.
        /// </summary>
        private enum PropertyParsingContext
        {
            None,
            PropertyName,
            PropertyNameDetected,
            PropertyValue
        }

        #endregion Enums

        #region Fields

        private readonly int m_authenticationType;
        private readonly string m_contextString = string.Empty;
        private readonly object m_node;
        private readonly string m_password;
        private readonly string m_server;
        private readonly string m_username;
        /// <summary>
        /// Cursor into m_sb. Parse resets both, so one instance must not run two Parse calls at the
        /// same time.
        /// </summary>
        private int m_currentPosition;
        private string m_database;
        private Exception m_lastException;
        private string m_name;
        private string m_nodeShortType;
        private string m_nodeType;
        private StringBuilder m_sb;
        private string m_schema;
        #endregion Fields

        #region Properties

        internal int AuthenticationType
	    {
            get { return m_authenticationType; }
	    }
        
        public string Database { get { return m_database; } }

        public Exception LastException
        {
            get { return m_lastException; }
            set { m_lastException = value; }
        }

        public string Name { get { return m_name; } }

        public string NodeType { get { return m_nodeType; } }

        public string Password { get { return m_password; } }

        public string Schema { get { return m_schema; } }

        public string Server { get { return m_server; } }
        
        public string Username { get { return m_username; } }

        /// <summary>
        /// Valid only after Parse has created m_sb.
        /// </summary>
        private bool EndOfLine { get { return m_currentPosition >= m_sb.Length; } }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// The context text is not read here but on each GetContextString call, so it reflects the
        /// node's Context property at that moment.
        /// </summary>
        public NodeInformationParser(object node)
        {
            m_node = node;
        }

        public NodeInformationParser(string contextString)
        {
            this.m_contextString = contextString;
        }

        #endregion
        #region Methods

        /// <summary>
        /// Takes the element name of the last path segment as the type. Quoted values are first
        /// swapped for numbered placeholders, so that a '/' or '[' inside a name cannot split or
        /// cut the path; they are restored segment by segment afterwards.
        /// </summary>
        public static string GetNodeType(string contextInfo)
        {
            Regex regx = new Regex("['][^']+[']");
            MatchCollection matches = regx.Matches(contextInfo);
            if (matches != null && matches.Count > 0)
            {
                // Replacing from the last match back keeps the Index of every earlier match valid,
                // because only text after that match changes length.
                for (int i = (matches.Count - 1); i >= 0; i--)
                {
                    Match match = matches[i];
                    if (match.Index == 0)
                    {
                        contextInfo = StringUtility.Format("${0}$", i) + (contextInfo.Length != match.Length ? contextInfo.Substring(match.Length) : "");
                    }
                    else
                    {
                        contextInfo = contextInfo.Substring(0, match.Index)
                                      + StringUtility.Format("${0}$", i)
                                      + (contextInfo.Length != (match.Index + match.Length) ? contextInfo.Substring(match.Index + match.Length) : "");
                    }
                }
            }

            string[] contextInfoSplit = contextInfo.Split('/');
            for (int i = 0; i < contextInfoSplit.Length; i++)
            {
                string s1 = contextInfoSplit[i];
                for (int j = 0; j < matches.Count; j++)
                {
                    // Example: Server[@Name='a/b']/Table[@Name='T'] splits into two segments, not
                    // three, and each segment gets its quoted text back.
                    s1 = s1.Replace(StringUtility.Format("${0}$", j), matches[j].Value);
                }
                contextInfoSplit[i] = s1;
            }

            string nodeType = null;
            // A last segment without '[' is the type as it stands; otherwise the text before its
            // first '[' is used.
            if (!contextInfoSplit[contextInfoSplit.Length - 1].Contains("["))
            {
                nodeType = contextInfoSplit[contextInfoSplit.Length - 1];
            }
            else
            {
                nodeType = contextInfoSplit[contextInfoSplit.Length - 1].Substring(0, StringUtility.IndexOf(contextInfoSplit[contextInfoSplit.Length - 1], "["));
            }

            // A Folder segment is qualified by its parent's type and, if present, its @Type value,
            // so Table[...]/Folder[@Type='Column'] gives Table_Folder_Column. This needs at least
            // two segments.
            if (nodeType == "Folder")
            {
                string s = contextInfoSplit[contextInfoSplit.Length - 1];

                if (!contextInfoSplit[contextInfoSplit.Length - 2].Contains("["))
                {
                    nodeType = contextInfoSplit[contextInfoSplit.Length - 2] + "_" + nodeType;
                }
                else
                {
                    nodeType = contextInfoSplit[contextInfoSplit.Length - 2].Substring(0, StringUtility.IndexOf(contextInfoSplit[contextInfoSplit.Length - 2], "[")) + "_" + nodeType;
                }

                if (s.Contains("@Type"))
                {
                    // The + 7 skips the seven characters @Type=' so the substring runs from the
                    // value's first character up to the last quote in the segment.
                    nodeType = nodeType + "_" + s.Substring(StringUtility.IndexOf(s, "@Type") + 7, s.LastIndexOf("'") - StringUtility.IndexOf(s, "@Type") - 7);
                }
            }

            return nodeType;
        }

        /// <summary>
        /// Renames StoredProcedure, UserDefinedFunction, AggregateFunction and Param to the short
        /// names that ExtractItemName accepts. Every other type, including Table, View and Column,
        /// is returned unchanged.
        /// </summary>
        public static string GetShortTypeFromNodeType(string nodeType)
        {
            switch (nodeType)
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
                default:
                    return nodeType;
            }
        }

        public string ExtactView()
        {
            string regex = REGEX_VIEW;
            return ExtractItemNameByRegEx(regex);
        }

        public string ExtractAggregate()
        {
            string regex = REGEX_USER_DEFINED_AGGREGATE;
            return ExtractItemNameByRegEx(regex);
        }

        /// <summary>
        /// Returns false when the context string cannot be processed. The exception is logged and
        /// kept in LastException, and any field set before the failure keeps its value.
        /// </summary>
        public bool ExtractBasicNodeData()
        {
            try
            {
                this.m_nodeType = GetNodeType(GetContextString());

                this.m_nodeShortType = GetShortTypeFromNodeType(m_nodeType);

                // Server nodes and empty types stop here, leaving Database, Schema and Name as
                // they were.
                if (m_nodeType != "Server" && !string.IsNullOrEmpty(m_nodeType))
                {
                    if (GetContextString().IndexOf("]/Database[@Name='") != -1)
                    {
                        this.m_database = GetContextString();

                        // Captures the database name up to the first quote that is followed by ]
                        // and is not part of a doubled pair. /Database[@Name='O''Brien'] gives
                        // O''Brien, which is cleaned to O'Brien.
                        Regex reg = new Regex("(?<=/Database\\[@Name=').+?(?<!')('')*(?='])");
                        
						this.m_database = CleanupEscapeCharacters(reg.Match(m_database).Value);

                        // Schema and Name are filled only when the path carries a schema; for a
                        // Database node both stay unset.
                        if (m_nodeType != "Database" && StringUtility.IndexOf(GetContextString(), "' and @Schema='") > -1)
                        {
                            // 15 is the length of ' and @Schema=', so the substring starts at the
                            // schema's first character, and the next line cuts it at the following
                            // quote.
                            this.m_schema = GetContextString().Substring(StringUtility.IndexOf(GetContextString(), "' and @Schema='") + 15);
                            this.m_schema = m_schema.Substring(0, StringUtility.IndexOf(m_schema,"'"));

                            // The name is looked up by short type, e.g. StoredProcedure becomes
                            // Procedure, which selects REGEX_STORED_PROCEDURE.
                            this.m_name = this.ExtractItemName(this.m_nodeShortType);
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
            	LastException = ex;
                ExtensibilityLogger.Instance.Exception(ex);
            }

            return false;
        }

        public string ExtractColumnName()
        {
            string regex = REGEX_COLUMN_NAME;
            return ExtractItemNameByRegEx(regex);
        }

        public string ExtractFunction()
        {
            string regex = REGEX_USER_DEFINED_FUNCTION;
            return ExtractItemNameByRegEx(regex);
        }

        public string ExtractParameterName()
        {
            string regex = REGEX_PARAMETER_NAME;
            return ExtractItemNameByRegEx(regex);
        }

        public string ExtractStoredProcedure()
        {
            string regex = REGEX_STORED_PROCEDURE;
            return ExtractItemNameByRegEx(regex);
        }

        /// <summary>
        /// Any context without /StoredProcedure is treated as a function.
        /// </summary>
        public string ExtractStoredProcedureOrFunction()
        {
            string regex = string.Empty;

            if (GetContextString().Contains("/StoredProcedure"))
            {
                regex = REGEX_STORED_PROCEDURE;
            }
            else
            {
                regex = REGEX_USER_DEFINED_FUNCTION;
            }
            return ExtractItemNameByRegEx(regex);
        }

        public string ExtractTableName()
        {
            string regex = REGEX_TABLE;
            return ExtractItemNameByRegEx(regex);
        }

        public List<NodeContext> Parse(string context)
        {
            List<NodeContext> nodesContext = new List<NodeContext>();

            m_sb = new StringBuilder(context);
            m_currentPosition = 0;

            string nodeName;
            while (ParseNode(out nodeName))
            {
                NodeContext node = new NodeContext(nodeName);
                nodesContext.Add(node);

                // Any other character after a node ends the loop, because the next ParseNode reads
                // nothing from it.
                if (!EndOfLine)
                {
                    char endChar = m_sb[m_currentPosition];

                    if (endChar == '/')
                    {
                        m_currentPosition++;
                        continue;
                    }

                    if (endChar == '[')
                    {
                        ParseProperties(node);

                        if (!EndOfLine && m_sb[m_currentPosition] == '/')
                        {
                            m_currentPosition++;
                            continue;
                        }
                    }
                }
            }

            return nodesContext;
        }

        internal static string ExtractNodeSchema(string contextInfo)
        {
            try
            {
                Regex regx = new Regex("@Schema=['][^']+[']");
                Regex regx1 = new Regex("(?<=')(.*?)(?=')");
                MatchCollection matches = regx.Matches(contextInfo);
                if (matches != null && matches.Count > 0)
                {
                    contextInfo = matches[0].Value;
                    MatchCollection matches1 = regx1.Matches(contextInfo);
                    if (matches != null && matches.Count > 0)
                    {
                        contextInfo = matches1[0].Value.Replace("'", "");
                        return contextInfo;
                    }
                }
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Exception(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Uses the node's Context property when the node has one. Otherwise it uses the string
        /// from the constructor, which is empty for a parser built from a node.
        /// </summary>
        internal string GetContextString()
        {
            if (m_node != null)
            {
                PropertyInfo prInfo = m_node.GetType().GetProperty("Context");
                if (prInfo != null)
                {
                    return prInfo.GetValue(m_node, null).ToString();
                }
            }
            return m_contextString;
        }

        /// <summary>
        /// Turns the doubled single quote used as an escape into one quote.
        /// </summary>
        private string CleanupEscapeCharacters(string stringToClean)
        {
        	return stringToClean.Replace("''", "'");
        }

        /// <summary>
        /// Picks a pattern by type name, accepting both long and short spellings; Parameter is
        /// handed to ExtractParameterName.
        /// </summary>
        private string ExtractItemName(string type)
        {
            string regularExpression = string.Empty;

            switch (type)
            {
                case "Table":
                    regularExpression = REGEX_TABLE;
                    break;
                case "StoredProcedure":
                case "Procedure":
                    regularExpression = REGEX_STORED_PROCEDURE;
                    break;
                case "View":
                    regularExpression = REGEX_VIEW;
                    break;
                case "Function":
                case "UserDefinedFunction":
                    regularExpression = REGEX_USER_DEFINED_FUNCTION;
                    break;
                case "AggregateFunction":
                case "UserDefinedAggregate":
                case "Aggregate":
                    regularExpression = REGEX_USER_DEFINED_AGGREGATE;
                    break;
                case "Column":
                    regularExpression = REGEX_COLUMN_NAME;
                    break;
                case "Index":
                    regularExpression = REGEX_INDEX_NAME;
                    break;
                case "Trigger":
                    regularExpression = REGEX_TRIGGER_NAME;
                    break;
                case "Parameter":
                    return this.ExtractParameterName();
            }

            // For a type not listed, the pattern stays empty. It matches everywhere but has no
            // ItemName group, so the loop finds no successful group and the result is an empty
            // string.
            Regex reg = new Regex(regularExpression);
            foreach (Match match in reg.Matches(GetContextString()))
            {
                if ((match.Groups != null) && match.Groups[REGEX_GROUP_NAME].Success)
                {
                    return CleanupEscapeCharacters(match.Groups[REGEX_GROUP_NAME].ToString());
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the first match's ItemName with escapes cleaned. Returns an empty string when
        /// nothing matches or when the regex throws, in which case the error is logged.
        /// </summary>
        private string ExtractItemNameByRegEx(string regexForElement)
        {
            try
            {
                Regex reg = new Regex(regexForElement);
                foreach (Match match in reg.Matches(GetContextString()))
                {
                    if ((match.Groups != null) && match.Groups[REGEX_GROUP_NAME].Success)
                    {
                        return CleanupEscapeCharacters(match.Groups[REGEX_GROUP_NAME].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Exception(ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads letters and spaces from the cursor; any other character, including digits and
        /// underscores, ends the name. The cursor stops on that character, and false means no name
        /// was read there.
        /// </summary>
        private bool ParseNode(out string nodeName)
        {
            int startPos = m_currentPosition;
            int endPos = m_currentPosition;

            for (int i = m_currentPosition; i < m_sb.Length; i++)
            {
                char c = m_sb[i];
                // Only Database/Server types contain empty space in the name
                if (!char.IsLetter(c) && (c != ' '))
                {
                    break;
                }
                endPos++;
            }

            m_currentPosition = endPos;

            if (endPos > startPos)
            {
                nodeName = m_sb.ToString(startPos, endPos - startPos);
                return true;
            }

            nodeName = null;
            return false;
        }

        /// <summary>
        /// Steps over '['. After each property the cursor sits on the character after the value's
        /// closing quote: ']' ends the list, while anything else (such as the space before "and")
        /// is skipped, and the next ParseProperty scans forward to '@'.
        /// </summary>
        private void ParseProperties(NodeContext node)
        {
            m_currentPosition++;

            string propertyName;
            string propertyValue;
            while (ParseProperty(out propertyName, out propertyValue))
            {
                node.AddProperty(propertyName, propertyValue);

                if (!EndOfLine)
                {
                    if (m_sb[m_currentPosition] == ']')
                    {
                        m_currentPosition++;
                        break; // end of properties
                    }

                    m_currentPosition++;
                }
            }
        }

        /// <summary>
        /// Scans from the cursor: '@' starts the name, '=' ends it and a quote opens the value.
        /// Inside the value each quote flips bQuotServalDetected, and the first other character
        /// seen while it is set marks the end. For 'a''b'] the inner pair flips it twice, so only
        /// the ']' after the final quote ends the value, giving a'b.
        /// </summary>
        private bool ParseProperty(out string propertyName, out string propertyValue)
        {
            propertyName = null;
            propertyValue = null;
            PropertyParsingContext context = PropertyParsingContext.None;
            int startPos = 0;
            bool bQuotServalDetected = false;

            for (int i = m_currentPosition; i < m_sb.Length; i++)
            {
                char c = m_sb[i];

                switch (context)
                {
                    default:
                        if (c == '@')
                        {
                            context = PropertyParsingContext.PropertyName;
                            startPos = i + 1;
                        }
                        break;
                    case PropertyParsingContext.PropertyName:
                        if (c == '=')
                        {
                            propertyName = m_sb.ToString(startPos, i - startPos);
                            context = PropertyParsingContext.PropertyNameDetected;
                        }
                        break;
                    case PropertyParsingContext.PropertyNameDetected:
                        if (c == '\'')
                        {
                            context = PropertyParsingContext.PropertyValue;
                            startPos = i + 1;
                        }
                        break;
                    case PropertyParsingContext.PropertyValue:
                        if (c == '\'')
                        {
                            bQuotServalDetected = !bQuotServalDetected;
                        }
                        else if (bQuotServalDetected)
                        {
                            // The -1 drops the closing quote, since i is one past it.
                            propertyValue = m_sb.ToString(startPos, i - startPos -1);
                            propertyValue = propertyValue.Replace("''", "'");
                            // The cursor is left on the character after the closing quote, which
                            // ParseProperties inspects next.
                            m_currentPosition = i;
                            return true;
                        }
                        break;
                }
            }

            // Returns false when the text ends first, including when a value's closing quote is
            // the last character of the string.
            return false;
        }

        #endregion Methods
    }
}
