using System;
using System.Globalization;
using System.Collections.Generic;
using System.Text;

using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;

namespace SelsaRen.Common.ScriptMetadata.Internal
{
    /// <summary>
    /// ObjectName class is used to represent name of an database object
    /// </summary>
    /// <remarks>This class is created similar as System.Data.ProviderBase.ObjectName</remarks>
    internal class ObjectName
    {
        private string m_databaseName;
        protected string m_name;
        protected string m_schemaName;
        private string m_serverName;

        /// <summary>
        /// Initialize a new instance of the ObjectName class.
        /// </summary>
        public ObjectName()
        {
            Initialize();
        }

        /// <summary>
        /// Initialize a new instance of the ObjectName class using
        /// string of identifier within quote character.
        /// </summary>
        /// <param name="identifier">String of identifier within quote character</param>
        public ObjectName(string identifier)
        {
            Initialize();
            InitializeWithString(identifier);
        }

        /// <summary>
        /// Gets or sets the name of database
        /// </summary>
        public string DatabaseName
        {
            get { return m_databaseName; }
            set
            {
                if (IsReadOnly)
                {
                    throw new System.FieldAccessException("Can't change read only Object Name");
                }
                m_databaseName = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the ObjectName
        /// is changable.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Gets or sets the name part of an identifier.
        /// </summary>
        internal string Name
        {
            get { return m_name; }
            set
            {
                if (IsReadOnly)
                {
                    throw new System.FieldAccessException("Can't change read only Object Name");
                }
                m_name = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the associated schema.
        /// </summary>
        internal string SchemaName
        {
            get { return m_schemaName; }
            set
            {
                if (IsReadOnly)
                {
                    throw new System.FieldAccessException("Can't change read only Object Name");
                }
                m_schemaName = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the server used by the data source
        /// </summary>
        public string ServerName
        {
            get { return m_serverName; }
            set
            {
                if (IsReadOnly)
                {
                    throw new System.FieldAccessException("Can't change read only Object Name");
                }
                m_serverName = value;
            }
        }

        /// <summary>
        /// Returns a hash code for the current instance
        /// </summary>
        public override int GetHashCode()
        {
            // Only the schema and name parts feed the hash; server and database do not. Both
            // fields must be non-null here, which holds unless a setter assigned null.
            return m_schemaName.GetHashCode() ^ m_name.GetHashCode();
        }

        /// <summary>
        /// Returns a string containing the identifier.
        /// </summary>
        public override string ToString()
        {
            // Empty parts are left out together with their dot, so only the parts that are set
            // appear, each bracket-quoted by StringHelper. For example, schema "dbo" and name "t"
            // give "[dbo].[t]".
            StringBuilder tmpBuilder = new StringBuilder(64);

            if (!string.IsNullOrEmpty(m_serverName))
            {
                tmpBuilder.Append(StringHelper.QuoteString(m_serverName, StringHelper.QuoteType.SquareBracket)).Append(".");
            }

            if (!string.IsNullOrEmpty(m_databaseName))
            {
                tmpBuilder.Append(StringHelper.QuoteString(m_databaseName,StringHelper.QuoteType.SquareBracket)).Append(".");
            }

            if (!string.IsNullOrEmpty(m_schemaName))
            {
                tmpBuilder.Append(StringHelper.QuoteString(m_schemaName, StringHelper.QuoteType.SquareBracket)).Append(".");
            }

            if (!string.IsNullOrEmpty(m_name))
            {
                tmpBuilder.Append(StringHelper.QuoteString(m_name, StringHelper.QuoteType.SquareBracket));
            }

            return tmpBuilder.ToString();
        }

        /// <summary>
        /// Return object name with identifier
        /// </summary>
        /// <param name="nameToken">Token is identifier of object</param>
        /// <returns>ObjectName</returns>
        internal static ObjectName GetObjectName(Token nameToken)
        {
            // A null token gives a null result rather than an empty name.
            if (nameToken != null)
            {
                return new ObjectName(ParsedTreeHelper.GetTextWithoutComment(nameToken));
            }

            return null;
        }

        /// <summary>
        /// Move objectName to the right 1 position
        /// </summary>
        internal void MoveRight()
        {
            // Each part shifts one slot toward the name; the old name is dropped and the server
            // becomes empty. The fields are written directly, so this also runs when IsReadOnly is
            // true.
            this.m_name = this.m_schemaName;
            this.m_schemaName = this.m_databaseName;
            this.m_databaseName = this.m_serverName;
            this.m_serverName = string.Empty;
        }


        /// <summary>
        /// This method removes left after separator symbols
        /// </summary>
        /// <param name="s">String to remmove separator symbols</param>
        internal static void UnQuoteString(ref string s)
        {
            int sLen = s.Length;

            // Strings shorter than two characters cannot hold a delimiter pair and are returned
            // unchanged; a null string throws here.
            if (sLen < 2)
            {
                return;
            }

            // Delimiters are stripped only when both ends are the same kind; a string opening with
            // '[' and closing with a double quote stays as it is.
            if (s[0] == '"' && s[sLen - 1] == '"')
            {
                s = s.Remove(sLen-1, 1).Remove(0, 1);
                // A doubled quote inside is an escaped quote and collapses to one, so the quoted
                // form "x""y" becomes x"y.
                s = s.Replace("\"\"", "\"");
                return;
            }
            if (s[0] == '[' && s[sLen - 1] == ']')
            {
                s = s.Remove(sLen-1, 1).Remove(0, 1);
                // Doubled closing brackets are escapes, so [a]]b] becomes a]b.
                s = s.Replace("]]", "]");
            }
        }

        /// <summary>
        /// Initialize ObjectName with default value that is string.Empty
        /// </summary>
        private void Initialize()
        {
            // Parts start as empty strings, not null, so ToString, GetHashCode and UnQuoteString
            // work on an instance that set nothing.
            this.m_name = string.Empty;
            this.m_schemaName = string.Empty;
            this.m_databaseName = string.Empty;
            this.m_serverName = string.Empty;
        }

        /// <summary>
        /// Initialize ObjectName with string
        /// </summary>
        /// <param name="identifier">String identifier of object</param>
        private void InitializeWithString(string identifier)
        {
            // Parts fill from the right: the last is the name, then schema, database and server.
            // For "db.dbo.t" that gives database db, schema dbo, name t. Parts beyond the fourth
            // from the right match no case and are dropped.
            List<string> tmplist = SplitNames(identifier);
            int iLeft = 0;
            for (int iRight = tmplist.Count - 1; iRight >= 0; iLeft++, iRight--)
            {
                switch (iLeft)
                {
                    case 0:
                        this.m_name = tmplist[iRight];
                        break;
                    case 1:
                        this.m_schemaName = tmplist[iRight];
                        break;
                    case 2:
                        this.m_databaseName = tmplist[iRight];
                        break;
                    case 3:
                        this.m_serverName = tmplist[iRight];
                        break;
                }
            }

            // Unquoting comes after assignment because SplitNames keeps each part's delimiters.
            UnQuoteNames();
        }

        /// <summary>
        /// Check if beginning of string is a separate symbol
        /// </summary>
        /// <param name="s">String is name of object</param>
        /// <returns>Index if beginning of s is a separator, otherwise return -1</returns>
        private static int NumSeparateSymbolBegin(string s)
        {
            // The result is an index into the closing-symbol array of NumSeparateSymbolEnd, not a
            // position: 0 for '[' whose closer is ']', 1 for '"'.
            if (s.Length > 0)
            {
                if (s[0] == '[')
                {
                    return 0;
                }
                if (s[0] == '"')
                {
                    return 1;
                }
            }
            return -1;
        }

        /// <summary>
        /// Check if ending of string is a separate symbol
        /// </summary>
        /// <param name="s">String is name of object</param>
        /// <param name="numSeparator">Index of beginning symbol in separate symbol array</param>
        /// <returns>Index if ending of s is a separator, otherwise return -1</returns>
        private static int NumSeparateSymbolEnd(string s, int numSeparator)
        {
            // The order must match the indexes returned by NumSeparateSymbolBegin.
            char[] Separators = { ']', '"' };
            for (int i = 0; i < Separators.Length; i++)
            {
                int numSymbolEnd = 0;
                int j = s.Length - 1;
                while (j >= 0 && s[j] == Separators[i])
                {
                    numSymbolEnd++;

                    j--;
                }
                // When the whole string is this symbol and it opened the part, its first character
                // is the opener, not a closer, so it is not counted; a lone "[" therefore stays
                // open.
                if (j < 0 && numSeparator == i && s.Length > 0)
                {
                    numSymbolEnd--;
                }
                // An odd run of trailing closers means the last one really closes the part, since
                // closers inside come in escaped pairs. "[a]" has one ']' and counts as closed,
                // while "[a]]" has two and does not. The first symbol found odd is returned, with
                // ']' checked before '"'.
                if (numSymbolEnd % 2 == 1)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Splits a string into a list of names.
        /// </summary>
        /// <param name="id">Identifier of an object</param>
        /// <returns>List of names by identifier string</returns>
        private static List<string> SplitNames(string id)
        {
            List<string> splitList = new List<String>(5);

            // Splitting on every dot also cuts dots inside delimited names; the loop below joins
            // those pieces back. For "[a.b].c" the pieces "[a" and "b]" rejoin as "[a.b]", then
            // "c" follows.
            string[] splitDotList = id.Split(new char[] { '.' });
            bool hasSeparatorSymbol = false;
            string joinedPart = string.Empty;
            int openingSymbol = -1;
            foreach (string piece in splitDotList)
            {
                if (hasSeparatorSymbol)
                {
                    joinedPart = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", joinedPart, piece);
                    // Continuation pieces hold no opening symbol, so -1 is passed and every
                    // trailing closer counts.
                    int numSubfix = NumSeparateSymbolEnd(piece, -1);
                    // The part ends only when the closer matches the symbol that opened it.
                    if (openingSymbol >= 0 && openingSymbol == numSubfix)
                    {
                        splitList.Add(joinedPart);
                        hasSeparatorSymbol = false;
                        joinedPart = string.Empty;
                        openingSymbol = -1;
                    }
                }
                else
                {
                    int numPrefix = NumSeparateSymbolBegin(piece);
                    int numSubfix = NumSeparateSymbolEnd(piece, numPrefix);
                    // A piece that opens a delimiter without closing it starts a part that spans
                    // the following dots.
                    if (numPrefix >= 0 && numPrefix != numSubfix)
                    {
                        hasSeparatorSymbol = true;
                        openingSymbol = numPrefix;
                        joinedPart = piece;
                    }
                    else
                        if (numPrefix >= 0 && numPrefix == numSubfix)
                        {
                            splitList.Add(piece);
                        }
                        else
                        {
                            splitList.Add(piece);
                        }
                }
            }

            if (hasSeparatorSymbol)
            {
                splitList.Add(joinedPart);
            }

            return splitList;
        }

        /// <summary>
        /// Remove quotes from all name parts
        /// </summary>
        private void UnQuoteNames()
        {
            UnQuoteString(ref this.m_name);
            UnQuoteString(ref this.m_schemaName);
            UnQuoteString(ref this.m_databaseName);
            UnQuoteString(ref this.m_serverName);
        }
    }
}
