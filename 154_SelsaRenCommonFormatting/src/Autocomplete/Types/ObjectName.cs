/*
 * Models a dotted SQL object name of up to five levels (server, database, schema, object and
 * column), each with its own quote type. Every constructor first runs Initialize, so all five
 * parts start as empty strings. The string constructor splits the identifier on dots, keeps quoted
 * dotted parts whole, assigns parts from the right and strips quotes into the quote fields.
 * Instances convert to and from the refactoring ObjectName, whose column-bearing form shifts each
 * part by one level. GetText renders with the stored quotes and ToString with square brackets,
 * while Equals, PossibleEquals and PossibleInclude compare parts either strictly or with empty
 * parts as wildcards.
 */
using System;
using System.Text;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Refactoring.Types;

namespace SelsaRen.Common.Formatting.Autocomplete.Types
{   
    /// <summary>
    /// Represents a database objects name
    /// </summary>
    internal class ObjectName
    {
        #region Fields

        /// <summary>
        /// Name of the column
        /// </summary>
        string m_column;

        /// <summary>
        /// Name of the database object
        /// </summary>
        string m_name;

        /// <summary>
        /// Name of the schema
        /// </summary>
        string m_schemaName;

        /// <summary>
        /// Name of the database
        /// </summary>
        string m_databaseName;

        /// <summary>
        /// Name of the server
        /// </summary>
        string m_serverName;

        /// <summary>
        /// Indicates the type of quoting for the column name
        /// </summary>
        StringHelper.QuoteType m_quoteColumn;

        /// <summary>
        /// Indicates the type of quoting for the name
        /// </summary>     
        StringHelper.QuoteType m_quoteName;

        /// <summary> 
        /// Indicates the type of quoting for the schema name
        /// </summary>
        StringHelper.QuoteType m_quoteSchema;

        /// <summary>
        /// Indicates the type of quoting for the database name
        /// </summary>
        StringHelper.QuoteType m_quoteDatabase;

        /// <summary>
        /// Indicates the type of quoting for the server name
        /// </summary>
        StringHelper.QuoteType m_quoteServer;

        /// <summary>
        /// Indicates how many name separators an identifier contains
        /// (a separator followed by a backslash is not counted)
        /// </summary>
        int m_inputed;

        /// <summary>
        /// Indicates if identifier contain empty names                      
        /// due to double separators in it (e.g. [db1]..obj1)
        /// </summary>
        bool m_hasEmpty;

        /// <summary>
        /// Indicates if the object represents a variable
        /// </summary>
        bool m_isVariable;

        /// <summary>
        /// Copied by Clone; no parsing path here sets it.
        /// </summary>
        bool m_isLinkedServer;
        #endregion Fields

        #region Properties

        /// <summary>
        /// Alias and DatabaseToken are plain stored values that no method in this class reads or
        /// writes.
        /// </summary>
        public string Alias
        {
            get;
            set;
        }

        public string DatabaseToken
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets name of the column.
        /// </summary>
        public string ColumnName
        {
            get { return m_column; }
            set
            { m_column = value; }
        }

        /// <summary>
        /// Gets or sets name of the database object
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set
            { m_name = value; }
        }

        /// <summary>
        /// Gets or sets name of the schema.
        /// </summary>
        public string SchemaName
        {
            get { return m_schemaName; }
            set
            { m_schemaName = value; }
        }

        /// <summary>
        /// Gets or sets name of the database.
        /// </summary>
        public string DatabaseName
        {
            get { return m_databaseName; }
            set
            { m_databaseName = value; }
        }

        /// <summary>
        /// Gets or sets name of the server.
        /// </summary>
        public string ServerName
        {
            get { return m_serverName; }
            set
            { m_serverName = value; }
        }

        /// <summary>
        /// Gets or sets quote type of the column name.
        /// </summary>
        public StringHelper.QuoteType QuoteColumnName
        {
            get { return m_quoteColumn; }
            set { m_quoteColumn = value; }
        }

        /// <summary>
        /// Gets or sets quote type of the name.
        /// </summary>     
        public StringHelper.QuoteType QuoteName
        {
            get { return m_quoteName; }
            set { m_quoteName = value; }
        }

        /// <summary> 
        /// Gets quote type of the schema name.
        /// </summary>
        public StringHelper.QuoteType QuoteSchema
        {
            get { return m_quoteSchema; }
        }

        /// <summary>
        /// String parsing sets this from the dot count, and Initialize resets it to zero. The other
        /// constructors leave it at zero.
        /// </summary>
        public int Inputed
        {
            get { return m_inputed; }
            set { m_inputed = value; }
        }

        /// <summary>
        /// Set only by string parsing; every other path leaves it false.
        /// </summary>
        public bool HasEmpty
        {
            get { return m_hasEmpty; }
            set { m_hasEmpty = value; }
        }

        /// <summary>
        /// Set only when the parsed schema part starts with "@" or "[@".
        /// </summary>
        public bool IsVariable
        {
            get { return m_isVariable; }
            set { m_isVariable = value; }
        }

        public bool IsLinkedServer
        {
            get { return m_isLinkedServer; }
            set { m_isLinkedServer = value; }
        }

        /// <summary>
        /// True when schema, database and server are all null or empty. Name and column are not
        /// checked, so a name with every part empty also gives true.
        /// </summary>
        public bool HasOnlyName
        {
            get
            {
                return string.IsNullOrEmpty(m_schemaName) && string.IsNullOrEmpty(m_databaseName) && string.IsNullOrEmpty(m_serverName);
            }
        }

        /// <summary>
        /// True when name, database and server are empty. The schema may be empty too, and the
        /// column is ignored.
        /// </summary>
        public bool HasOnlySchemaName
        {
            get
            {
                return string.IsNullOrEmpty(m_name) && string.IsNullOrEmpty(m_databaseName) && string.IsNullOrEmpty(m_serverName);
            }
        }

        /// <summary>
        /// Indicates if object has no name
        /// </summary>
        public bool IsEmpty
        {
            get
            {
               // Null and empty parts both count as missing.
               return string.IsNullOrEmpty(m_serverName) &&
                     string.IsNullOrEmpty(m_databaseName) &&
                     string.IsNullOrEmpty(m_schemaName) &&
                     string.IsNullOrEmpty(m_name) &&
                     string.IsNullOrEmpty(m_column);
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectName"/> class.
        /// </summary>
        public ObjectName()
        {
            // Parts start as empty strings, not null, which GetHashCode and the string calls in
            // parsing depend on.
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectName"/> class.
        /// </summary>
        /// <param name="name">Contain object name about what we want to retrieve information</param>
        public ObjectName(SelsaRen.Common.Formatting.Refactoring.Types.ObjectName name)
        {
            Initialize();
            // The mapping is chosen by whether the source carries a server-with-column part.
            if (String.IsNullOrEmpty(name.ServerNameWithColumn))
            {
                m_serverName = name.ServerName;
                m_databaseName = name.DatabaseName;
                m_schemaName = name.SchemaName;
                m_name = name.Name;                
                m_quoteServer = name.QuoteServer;
                m_quoteDatabase = name.QuoteDatabase;
                m_quoteSchema = name.QuoteSchema;
                m_quoteName = name.QuoteName;
            }
            else
            {
                // In this branch every part moves one level down. For example, source
                // ServerNameWithColumn "srv", ServerName "db", DatabaseName "dbo", SchemaName "t"
                // and Name "c" give server srv, database db, schema dbo, name t and column c.
                // ConvertToRefactoringObjectName reverses this mapping.
                m_serverName = name.ServerNameWithColumn;
                m_databaseName = name.ServerName;
                m_schemaName = name.DatabaseName;
                m_name = name.SchemaName;
                m_column = name.Name;
                m_quoteServer = name.QuoteServerNameWithColumn;
                m_quoteDatabase = name.QuoteServer;
                m_quoteSchema = name.QuoteDatabase;
                m_quoteName = name.QuoteSchema;
                m_quoteColumn = name.QuoteName;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectName"/> class.
        /// </summary>
        /// <param name="identifier">Contain about what object we want to retrieve information</param>
        public ObjectName(string identifier)
        {
            // Initialize must run before parsing: parsing fills only the parts it finds, and the
            // final unquoting step reads all five, including the column.
            Initialize();
            InitializeWithString(identifier);
        }

        #endregion

        #region Methods (public)

        /// <summary>
        /// A null token gives null instead of throwing. Otherwise the token's text, with comments
        /// removed, is parsed by the string constructor.
        /// </summary>
        public static ObjectName GetObjectName(Token nameToken)
        {
            return nameToken != null
              ? new ObjectName(SelsaRen.Common.Formatting.Helpers.ParsedTreeHelper.GetTextWithoutComment(nameToken))
              : null;
        }

        /// <summary>
        /// Strips one matching pair of outer quotes from the string in place and returns the kind
        /// found. The string must not be null. Strings shorter than two characters, or whose ends
        /// do not match a known pair, are left unchanged and give None.
        /// </summary>
        public static StringHelper.QuoteType UnquoteString(ref string str)
        {
            int len = str.Length;
            if (len < 2)
            {
                return StringHelper.QuoteType.None;
            }

            if (str[0] == '\"' && str[len - 1] == '\"')
            {
                str = str.Remove(len - 1, 1).Remove(0, 1);
                // Doubled quotes inside collapse to one: the text a""b wrapped in double quotes
                // becomes a"b.
                str = str.Replace("\"\"", "\"");
                return StringHelper.QuoteType.DoubleQuote;
            }

            // Square bracket
            if (str[0] == '[' && str[len - 1] == ']')
            {
                // Example: [a]]b] becomes a]b.
                str = str.Remove(len - 1, 1).Remove(0, 1);
                // For columns which have ] in the name
                str = str.Replace("]]", "]");
                return StringHelper.QuoteType.SquareBracket;
            }

            return StringHelper.QuoteType.None;
        }

        /// <summary>
        /// Upgrades only an unquoted part to square brackets when the part needs quoting or is a
        /// keyword. A part that already has a quote type keeps it, and an empty part keeps whatever
        /// type it had.
        /// </summary>
        public static StringHelper.QuoteType QuoteNamePartIfNeeded(string partName, StringHelper.QuoteType partQuoteType)
        {
            if (string.IsNullOrEmpty(partName))
                return partQuoteType;

            if ((StringHelper.NeedQuoteSqlName(partName) || RefactorHelper.IsKeyword(partName)) && partQuoteType == StringHelper.QuoteType.None)
            {
                return StringHelper.QuoteType.SquareBracket;
            }

            return partQuoteType;
        }

        /// <summary>
        /// Only server, database, schema and name can be reached here; the column cannot be set
        /// this way, and other values change nothing.
        /// </summary>
        public void SetObjectNamePart(ObjectNamePart part, string value)
        {
            switch (part)
            {
                case ObjectNamePart.Server:
                    this.ServerName = value;
                    break;
                case ObjectNamePart.Database:
                    this.DatabaseName = value;
                    break;
                case ObjectNamePart.Schema:
                    this.SchemaName = value;
                    break;
                case ObjectNamePart.Name:
                    this.Name = value;
                    break;
            }
        }

        /// <summary>
        /// Any value other than the four listed parts, including a column, gives null.
        /// </summary>
        public string GetObjectNamePart(ObjectNamePart part)
        {
            switch (part)
            {
                case ObjectNamePart.Server:
                    return this.ServerName;
                case ObjectNamePart.Database:
                    return this.DatabaseName;
                case ObjectNamePart.Schema:
                    return this.SchemaName;
                case ObjectNamePart.Name:
                    return this.Name;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Moves the name with one step to the right in object hierarchy.
        /// </summary>
        public void MoveRight()
        {
            // Example: database "d", schema "s", name "t" become schema "d", name "s", column "t".
            // The old column is overwritten and the server becomes empty. Quote types shift in
            // step with the names.
            m_column = m_name;
            m_name = m_schemaName;
            m_schemaName = m_databaseName;
            m_databaseName = m_serverName;
            m_serverName = string.Empty;

            m_quoteColumn = m_quoteName;
            m_quoteName = m_quoteSchema;
            m_quoteSchema = m_quoteDatabase;
            m_quoteDatabase = m_quoteServer;
            m_quoteServer = StringHelper.QuoteType.None;
        }

        /// <summary>
        /// Moves the name with one step to the left in object hierarchy.
        /// </summary>
        public void MoveLeft()
        {
            // The opposite shift of MoveRight: the old server is lost, and the column becomes
            // empty with no quoting.
            m_serverName = m_databaseName;
            m_databaseName = m_schemaName;
            m_schemaName = m_name;
            m_name = m_column;
            m_column = string.Empty;

            m_quoteServer = m_quoteDatabase;
            m_quoteDatabase = m_quoteSchema;
            m_quoteSchema = m_quoteName;
            m_quoteName = m_quoteColumn;
            m_quoteColumn = StringHelper.QuoteType.None;  
        }

        /// <summary>
        /// Check if 2 objects are equal.
        /// </summary>
        /// <param name="other">Object with which calling object is compared.</param>
        /// <returns>True if object are equal otherwise false</returns>
        public bool Equals(ObjectName other)
        {
            // Compares the five parts with case-sensitive string equality and ignores quote types
            // and flags. Parsing "[t]" and "t" gives equal names because the quotes are stripped
            // into the quote fields.
            if (other == null)
            {
                return false;
            }

            return (m_serverName == other.m_serverName)
                && (m_databaseName == other.m_databaseName)
                && (m_schemaName == other.m_schemaName)
                && (m_name == other.m_name)
                && (m_column == other.m_column);
        }

        /// <summary>
        /// Runs QuoteNamePartIfNeeded on each part, so existing quoting is kept and only unquoted
        /// parts that need it get brackets.
        /// </summary>
        public void QuoteIfNeeded()
        {
            m_quoteColumn = QuoteNamePartIfNeeded(m_column, m_quoteColumn);
            m_quoteName = QuoteNamePartIfNeeded(m_name, m_quoteName);
            m_quoteSchema = QuoteNamePartIfNeeded(m_schemaName, m_quoteSchema);
            m_quoteDatabase = QuoteNamePartIfNeeded(m_databaseName, m_quoteDatabase);
            m_quoteServer = QuoteNamePartIfNeeded(m_serverName, m_quoteServer);
        }

        /// <summary>
        /// Overwrites all five quote types; the names are untouched, and GetText then renders every
        /// part with this type.
        /// </summary>
        public void SetCommonQuoteType(StringHelper.QuoteType quoteType)
        {
            m_quoteName = quoteType;
            m_quoteSchema = quoteType;
            m_quoteDatabase = quoteType;
            m_quoteServer = quoteType;
            m_quoteColumn = quoteType;
        }

        /// <summary>
        /// Clears all five quote types, so GetText renders the parts without the stored quoting.
        /// </summary>
        public void Unqoute()
        {
            m_quoteName = StringHelper.QuoteType.None;
            m_quoteSchema = StringHelper.QuoteType.None;
            m_quoteDatabase = StringHelper.QuoteType.None;
            m_quoteServer = StringHelper.QuoteType.None;
            m_quoteColumn = StringHelper.QuoteType.None;
        }

        /// <summary>
        /// Return full qualified name 
        /// </summary>
        public string GetText()
        {
            // Empty parts are skipped along with their dot, so gaps collapse. For example, server
            // "s", empty database, schema "dbo" and name "t" render as s.dbo.t, not s..dbo.t. Each
            // part is passed to StringHelper.QuoteString with its stored quote type.
            System.Text.StringBuilder fullName = new System.Text.StringBuilder(64);

            if (!string.IsNullOrEmpty(m_serverName))
            {
                fullName.Append(StringHelper.QuoteString(m_serverName, m_quoteServer));
            }

            if (!string.IsNullOrEmpty(m_databaseName))
            {
                if (fullName.Length > 0)
                {
                    fullName.Append(".");
                }

                fullName.Append(StringHelper.QuoteString(m_databaseName, m_quoteDatabase));
            }

            if (!string.IsNullOrEmpty(m_schemaName))
            {
                if (fullName.Length > 0)
                {
                    fullName.Append(".");
                }

                fullName.Append(StringHelper.QuoteString(m_schemaName, m_quoteSchema));
            }

            if (!string.IsNullOrEmpty(m_name))
            {
                if (fullName.Length > 0)
                {
                    fullName.Append(".");
                }

                fullName.Append(StringHelper.QuoteString(m_name, m_quoteName));
            }

            if (!string.IsNullOrEmpty(m_column))
            {
                if (fullName.Length > 0)
                {
                    fullName.Append(".");
                }
                fullName.Append(StringHelper.QuoteString(m_column, m_quoteColumn));
            }

            return fullName.ToString();
        }

        /// <summary>
        /// Return cloned object
        /// </summary>
        public ObjectName Clone()
        {
            // Copies the five parts, the five quote types and the linked-server flag.
            return new ObjectName
                       {
                           m_column = this.m_column,
                           m_name = this.m_name,
                           m_schemaName = this.m_schemaName,
                           m_databaseName = this.m_databaseName,
                           m_serverName = this.m_serverName,
                           m_quoteColumn = this.m_quoteColumn,
                           m_quoteName = this.m_quoteName,
                           m_quoteSchema = this.m_quoteSchema,
                           m_quoteDatabase = this.m_quoteDatabase,
                           m_quoteServer = this.m_quoteServer,
                           m_isLinkedServer = this.m_isLinkedServer
                       };
        }

        public SelsaRen.Common.Formatting.Refactoring.Types.ObjectName ConvertToRefactoringObjectName()
        {
            SelsaRen.Common.Formatting.Refactoring.Types.ObjectName refactorName = new SelsaRen.Common.Formatting.Refactoring.Types.ObjectName();
            // Reverses the refactoring-name constructor: with no column the parts map one to one;
            // with a column every part moves one level up, and the server goes into
            // ServerNameWithColumn.
            if (string.IsNullOrEmpty(m_column))
            {
                refactorName.ServerName = this.m_serverName;
                refactorName.DatabaseName = this.m_databaseName;
                refactorName.SchemaName = this.m_schemaName;
                refactorName.Name = this.m_name;
                refactorName.QuoteServer = this.m_quoteServer;
                refactorName.QuoteDatabase = this.m_quoteDatabase;
                refactorName.QuoteSchema = this.m_quoteSchema;
                refactorName.QuoteName = this.m_quoteName;
            }
            else
            {
                refactorName.ServerNameWithColumn = this.m_serverName;
                refactorName.ServerName = this.m_databaseName;
                refactorName.DatabaseName = this.m_schemaName;
                refactorName.SchemaName = this.m_name;
                refactorName.Name = this.m_column;
                refactorName.QuoteServerNameWithColumn = this.m_quoteServer;
                refactorName.QuoteServer = this.m_quoteDatabase;
                refactorName.QuoteDatabase = this.m_quoteSchema;
                refactorName.QuoteSchema = this.m_quoteName;
                refactorName.QuoteName = this.m_quoteColumn;
            }
            return refactorName;
        }

        /// <summary>
        /// Unlike GetText, every non-empty part is passed to QuoteString with SquareBracket
        /// regardless of its stored quote type. Empty parts are skipped with their dot.
        /// </summary>
        public override string ToString()
        {
            StringBuilder fullName = new StringBuilder(64);
            if (!string.IsNullOrEmpty(m_serverName))
            {
                fullName.Append(StringHelper.QuoteString(m_serverName, StringHelper.QuoteType.SquareBracket));
            }

            if (!string.IsNullOrEmpty(m_databaseName))
            {
                if (fullName.Length > 0)
                {
                    fullName.Append(".");
                }

                fullName.Append(StringHelper.QuoteString(m_databaseName, StringHelper.QuoteType.SquareBracket));
            }
            if (!string.IsNullOrEmpty(m_schemaName))
            {
                if (fullName.Length > 0)
                {
                    fullName.Append(".");
                }

                fullName.Append(StringHelper.QuoteString(m_schemaName, StringHelper.QuoteType.SquareBracket));
            }

            if (!string.IsNullOrEmpty(m_name))
            {
                if (fullName.Length > 0)
                {
                    fullName.Append(".");
                }

                fullName.Append(StringHelper.QuoteString(m_name, StringHelper.QuoteType.SquareBracket));
            }

            if (!string.IsNullOrEmpty(m_column))
            {
                if (fullName.Length > 0)
                {
                    fullName.Append(".");
                }
                fullName.Append(StringHelper.QuoteString(m_column, StringHelper.QuoteType.SquareBracket));
            }
            return fullName.ToString();
        }

        /// <summary>
        /// Serves as a hash function for a <see cref="SelsaRen.Common.Formatting.Autocomplete.Types.ObjectName"/> object.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="SelsaRen.Common.Formatting.Autocomplete.Types.ObjectName"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Uses only schema and name, so any two names that Equals calls equal get the same
            // hash. Both fields must be non-null; Initialize starts them as empty strings.
            return (m_schemaName.GetHashCode() ^ m_name.GetHashCode());
        }

        #endregion 

        #region Methods (internal)

        /// <summary>
        /// An empty part on either side acts as a wildcard. Otherwise the parts must match ignoring
        /// case: "DBO" and "dbo" match, and so do "dbo" and "".
        /// </summary>
        internal static bool PossibleEquals(string namePart, string otherNamePart)
        {
            return string.IsNullOrEmpty(namePart) ||
                   string.IsNullOrEmpty(otherNamePart) ||
                   namePart.Equals(otherNamePart, StringComparison.OrdinalIgnoreCase);
        }

        internal static bool PossibleInclude(ObjectName fullName, ObjectName partialName)
        {
            // Only empty parts of partialName act as wildcards for server, database and schema.
            // Its name must be non-empty and match ignoring case, and columns are ignored.
            // Example: partial "dbo.T" is included in full "srv.db.dbo.t", but a partial with an
            // empty name never is.
            if (fullName == null || partialName == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(partialName.ServerName) ||
                partialName.ServerName.Equals(fullName.ServerName, StringComparison.OrdinalIgnoreCase))
            {
                if (string.IsNullOrEmpty(partialName.DatabaseName) ||
                    partialName.DatabaseName.Equals(fullName.DatabaseName, StringComparison.OrdinalIgnoreCase))
                {
                    if (string.IsNullOrEmpty(partialName.SchemaName) ||
                        partialName.SchemaName.Equals(fullName.SchemaName, StringComparison.OrdinalIgnoreCase))
                    {
                        if (!string.IsNullOrEmpty(partialName.Name))
                        {
                            return partialName.Name.Equals(fullName.Name, StringComparison.OrdinalIgnoreCase);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Searches for possible equal object hierarchy where some part is not certain.
        /// </summary>
        /// <param name="other">Compared object.</param>
        /// <returns>If equal or maybe equal object hierarchy are returned true is otherwise false</returns>
        internal bool PossibleEquals(ObjectName other)
        {
            if (other == null)
            {
                return false;
            }
            // Unlike PossibleInclude, this is symmetric: an empty part on either side matches
            // anything, across all five parts.
            return PossibleEquals(m_serverName, other.m_serverName)
                && PossibleEquals(m_databaseName, other.m_databaseName)
                && PossibleEquals(m_schemaName, other.m_schemaName)
                && PossibleEquals(m_name, other.m_name)&& PossibleEquals(m_column, other.m_column);
        }

        #endregion

        #region Methods (private)
        /// <summary>
        /// Splits the name string to its individual name components
        /// </summary>
        /// <param name="nameString">The name string.</param>
        private static System.Collections.Generic.List<string> SplitNameString(string nameString)
        {
            // Example: "[a.b].c" splits into "[a", "b]" and "c". "[a" opens a bracket run that
            // "b]" closes, so the result is "[a.b]" and "c".
            System.Collections.Generic.List<string> splittedNames = new System.Collections.Generic.List<string>(5);
            System.Collections.Generic.List<string> nameParts = new System.Collections.Generic.List<string>(nameString.Split('.'));
            // special handling for name strings which are dot-delimited 
            if (nameString.IndexOf('.') == 0 && nameParts[0] == string.Empty)
            {
                // When the identifier starts with a dot, the first element becomes "." instead of
                // empty. InitializeWithString checks for this marker when it handles the fifth
                // part.
                nameParts[0] = ".";
            }

            // special handling for quoted names which may contain dots
            string tmpName = string.Empty;
            StringHelper.QuoteType quoteType = StringHelper.QuoteType.None;
            foreach (string part in nameParts)
            {
                // Inside an open quoted run, the part is appended with its dot restored. The run
                // ends when the part's unpaired trailing quote is the same kind as the one that
                // opened it.
                if (quoteType != StringHelper.QuoteType.None)
                {
                    tmpName += "." + part;
                    if (quoteType == GetEndingQuoteType(part, StringHelper.QuoteType.None))
                    {
                        splittedNames.Add(tmpName);
                        tmpName = string.Empty;
                        quoteType = StringHelper.QuoteType.None;
                    }
                    continue;
                }

                StringHelper.QuoteType beginningQuoteType = GetBeginningQuoteType(part);
                StringHelper.QuoteType endingQuoteType = GetEndingQuoteType(part, beginningQuoteType);
                // A part that opens a quote without closing it starts a run. A part quoted on both
                // ends, such as "[x]", is added as it is.
                if ((beginningQuoteType != StringHelper.QuoteType.None) && (beginningQuoteType != endingQuoteType))
                {
                    tmpName = part;
                    quoteType = beginningQuoteType;
                    continue;
                }

                splittedNames.Add(part);
            }

            // An unclosed run at the end is still added, so no input text is dropped.
            if (quoteType != StringHelper.QuoteType.None)
            {
                splittedNames.Add(tmpName);
            }

            return splittedNames;
        }

        /// <summary>
        /// Gets the type of the beginning quote.
        /// </summary>
        /// <param name="str">The string value to check</param>
        /// <returns>
        /// The type of beginning quote of the partial name
        /// </returns>
        private static SelsaRen.Common.Formatting.Refactoring.Helpers.StringHelper.QuoteType GetBeginningQuoteType(string str)
        {
            // An empty string gives None.
            if (str.Length > 0)
            {
                char firstChar = str[0];
                if (firstChar == '[')
                {
                    return SelsaRen.Common.Formatting.Refactoring.Helpers.StringHelper.QuoteType.SquareBracket;
                }
                else if (firstChar == '"')
                {
                    return SelsaRen.Common.Formatting.Refactoring.Helpers.StringHelper.QuoteType.DoubleQuote;
                }
            }
            return SelsaRen.Common.Formatting.Refactoring.Helpers.StringHelper.QuoteType.None;
        }

        /// <summary>
        /// Gets the type of ending quote.
        /// </summary>
        /// <param name="str">The string value to check</param>
        /// <param name="beginningQuoteType">Type of beginning quote char</param>
        /// <returns>
        /// If the ending quoting type is same as beggining quoting type the returned value is None
        /// </returns>
        private static SelsaRen.Common.Formatting.Refactoring.Helpers.StringHelper.QuoteType GetEndingQuoteType(string str, SelsaRen.Common.Formatting.Refactoring.Helpers.StringHelper.QuoteType beginningQuoteType)
        {
            // For each quote kind, counts the run of that closing character at the end of the
            // string. An odd count means one closing quote is left after pairing the doubled,
            // escaped ones. Example: "a]" ends a bracket run, while "a]]" is an escaped "]" and
            // ends nothing. The first kind with an odd count is returned.
            System.Collections.Generic.Dictionary<SelsaRen.Common.Formatting.Refactoring.Helpers.StringHelper.QuoteType, Char> quotes =
                new System.Collections.Generic.Dictionary<SelsaRen.Common.Formatting.Refactoring.Helpers.StringHelper.QuoteType, Char>(2);
            quotes[SelsaRen.Common.Formatting.Refactoring.Helpers.StringHelper.QuoteType.SquareBracket] = ']';
            quotes[SelsaRen.Common.Formatting.Refactoring.Helpers.StringHelper.QuoteType.DoubleQuote] = '"';
            int len = str.Length;
            foreach (System.Collections.Generic.KeyValuePair<SelsaRen.Common.Formatting.Refactoring.Helpers.StringHelper.QuoteType, Char> quote in quotes)
            {
                int quoteOccurrences = 0;
                int i;
                for (i = (len - 1); ((i >= 0) && (str[i] == quote.Value)); --i)
                {
                    quoteOccurrences++;
                }
                // When the whole string is that character and the part began with the same quote,
                // the first character is the opener, so it is not counted. For example, two double
                // quotes with a double-quote start count as 1 and close the run, while a single
                // one counts as 0 and opens a run.
                if (((len > 0) && (i < 0)) && (beginningQuoteType == quote.Key))
                {
                    quoteOccurrences--;
                }
                if ((quoteOccurrences % 2) == 1)
                {
                    return quote.Key;
                }
            }
            return SelsaRen.Common.Formatting.Refactoring.Helpers.StringHelper.QuoteType.None;
        }

        /// <summary>
        /// Resets only the names and the parse counters. Quote types and flags keep their defaults,
        /// since this is called only from constructors.
        /// </summary>
        private void Initialize()
        {
            m_column = string.Empty;
            m_name = string.Empty;
            m_schemaName = string.Empty;
            m_databaseName = string.Empty;
            m_serverName = string.Empty;
            m_hasEmpty = false;
            m_inputed = 0;
        }

        /// <summary>
        /// Initializes the object with an identifier string.
        /// </summary>
        private void InitializeWithString(string identifier)
        {
            // check is there backslashes in identifier                                               
            System.Text.RegularExpressions.Regex regx = new System.Text.RegularExpressions.Regex("\\.", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // Each regex match is one literal dot in the identifier.
            System.Text.RegularExpressions.MatchCollection mc = regx.Matches(identifier);
            m_inputed = mc.Count;
            if (identifier.Contains(".\\"))
            {
                // Only one such occurrence is subtracted, however many appear.
                m_inputed--;
            }
            // True when ".." appears after position 0 or the identifier starts with a dot; for
            // example, "db..t" and ".t" both set it.
            m_hasEmpty = (identifier.IndexOf("..", StringComparison.Ordinal) > 0) || (identifier.IndexOf(".", StringComparison.Ordinal) == 0);

            System.Collections.Generic.List<string> nameParts = SplitNameString(identifier);

            int i = 0;
            // Parts are taken right to left: the last becomes name, then schema, database and
            // server. Example: "srv.db.dbo.t" gives server srv, database db, schema dbo, name t.
            for (int j = nameParts.Count - 1; (j >= 0); ++i, --j)
            {
                switch (i)
                {
                    case 0:
                        {
                            m_name = nameParts[j];
                            break;
                        }
                    case 1:
                        {
                            m_schemaName = nameParts[j];
                            break;
                        }
                    case 2:
                        {
                            m_databaseName = nameParts[j];
                            break;
                        }
                    case 3:
                        {
                            m_serverName = nameParts[j];
                            break;
                        }
                    case 4:
                        {
                            // With the leading-dot marker, the fifth part from the right is
                            // prefixed to the server. Example: ".b.c.d.e" gives server ".b".
                            if (string.Equals(nameParts[0], "."))
                            {
                                string newServer = m_serverName.Insert(0, nameParts[j]);
                                m_serverName = null;
                                m_serverName = newServer;

                            }
                            else
                            {
                                // With five parts, everything shifts right first. "a.b.c.d.e"
                                // gives server a, database b, schema c, name d and column e.
                                this.MoveRight();
                                m_serverName = nameParts[j];
                            }
                            break;
                        }
                    // Parts beyond the fifth from the right are ignored. "a.b.c.d.e.f" drops "a".
                    default:
                        {
                            break;
                        }
                }
            }

            // Check if is it a variable
            if (m_schemaName.StartsWith("[@") || m_schemaName.StartsWith("@"))
            {
                m_isVariable = true;
            }
            UnqouteNames();
        }

        private void UnqouteNames()
        {
            // Each part loses its outer quotes here, and the quote kind is stored so that GetText
            // can restore it.
            m_quoteName = UnquoteString(ref m_name);
            m_quoteSchema = UnquoteString(ref m_schemaName);
            m_quoteDatabase = UnquoteString(ref m_databaseName);
            m_quoteServer = UnquoteString(ref m_serverName);
            m_quoteColumn = UnquoteString(ref m_column);
        }

        #endregion 
    }
}
