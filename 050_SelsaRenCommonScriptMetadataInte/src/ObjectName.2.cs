namespace SelsaRen.Common.ScriptMetadata.Internal
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;

    using SelsaRen.Common.GrammarParser.Tokens;
    using SelsaRen.Common.ScriptMetadata.Helpers;

    /// <summary>
    /// Class represents full name of object, which can include server, db and schema
    /// </summary>
    internal class ObjectName
    {
        protected string name;
        protected string schemaName;

        private string databaseName;
        private string serverName;

        /// <summary>
        /// Blocks the Name, SchemaName, DatabaseName and ServerName setters only; MoveRight and the
        /// constructor write the fields directly.
        /// </summary>
        private bool isReadOnly;

        /// <summary>
        /// Initializes a new instance of the ObjectName class.
        /// </summary>
        public ObjectName()
        {
            // Every part starts as an empty string, never null, so ToString and GetHashCode can
            // read them without null checks.
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the ObjectName class.
        /// </summary>
        /// <param name="identifier">dotted string name as alias on object</param>
        public ObjectName(string identifier)
        {
            Initialize();
            InitializeWithString(identifier);
        }

        internal string Name
        {
            get { return name; }

            set
            {
                if (isReadOnly)
                {
                    throw new System.FieldAccessException("Can't change read only Object Name");
                }

                name = value;
            }
        }

        internal string SchemaName
        {
            get { return schemaName; }

            set
            {
                if (isReadOnly)
                {
                    throw new System.FieldAccessException("Can't change read only Object Name");
                }

                schemaName = value;
            }
        }
        
        public string DatabaseName
        {
            get { return databaseName; }

            set
            {
                if (isReadOnly)
                {
                    throw new System.FieldAccessException("Can't change read only Object Name");
                }

                databaseName = value;
            }
        }

        public string ServerName
        {
            get { return serverName; }

            set
            {
                if (isReadOnly)
                {
                    throw new System.FieldAccessException("Can't change read only Object Name");
                }

                serverName = value;
            }
        }

        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set { isReadOnly = value; }
        }

        private void Initialize()
        {
            name = string.Empty;
            schemaName = string.Empty;
            databaseName = string.Empty;
            serverName = string.Empty;
        }

        private void InitializeWithString(string identifier)
        {
            // temporarily not grammar structure instead dotted string name;
            List<string> parts = SplitNames(identifier);

            // assign dotted parts to variables in reverse order
            int organizer = 0;
            // Parts are filled from the right, e.g. "srv.db.dbo.t" gives name t, schema dbo,
            // database db, server srv; any fifth or further part from the left is dropped.
            for (int i = parts.Count - 1; i >= 0; organizer++, i--)
            {
                switch (organizer)
                {
                    case 0:
                        name = parts[i];
                        break;
                    case 1:
                        schemaName = parts[i];
                        break;
                    case 2:
                        databaseName = parts[i];
                        break;
                    case 3:
                        serverName = parts[i];
                        break;
                }
            }

            // since sqlserver get one level down alias names without start and end separate symbols
            UnQuoteNames();               
        }

        /// <summary>
        /// Joins again the pieces of a quoted identifier that contains dots, e.g. "[a.b].c" splits
        /// into "[a", "b]", "c" and is returned as "[a.b]" and "c". An identifier with an unclosed
        /// quote keeps the rest of the text as its last part.
        /// </summary>
        private static List<string> SplitNames(string id)
        {
            var container = new List<string>(5);

            var dotted = id.Split('.');
            bool isConcatenate = false;
            var concatenated = string.Empty;

            int startSepSymbolIndex = -1;
            foreach (var element in dotted)
            {
                if (isConcatenate)
                {
                    concatenated = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", concatenated, element);

                    // is zero and only in case of '[' because only that can be valid start separated symbol
                    if (startSepSymbolIndex >= 0 && startSepSymbolIndex == NumSeparateSymbolEnd(element, -1))
                    {
                        container.Add(concatenated);
                        isConcatenate = false;
                        concatenated = string.Empty;
                        startSepSymbolIndex = -1;
                    }
                }
                else
                {
                    int numBegin = NumSeparateSymbolBegin(element);
                    int numEnd = NumSeparateSymbolEnd(element, numBegin);
                    // Opening quote without a matching closing quote in the same piece means the
                    // name goes on past the next dot.
                    if (numBegin >= 0 && numBegin != numEnd)
                    {
                        isConcatenate = true;
                        startSepSymbolIndex = numBegin;
                        concatenated = element;
                    }
                    else if (numBegin >= 0 && numBegin == numEnd)
                    {
                        container.Add(element);
                    }
                    else
                    {
                        container.Add(element);
                    }
                }
            }

            if (isConcatenate)
            {
                container.Add(concatenated);
            }

            return container;
        }

        private void UnQuoteNames()
        {
            UnQuoteString(ref name);
            UnQuoteString(ref schemaName);
            UnQuoteString(ref databaseName);
            UnQuoteString(ref serverName);
        }

        /*
         * If s is separed by [ or "
         * -1 it is not separated
         *  0 is separated by [
         *  1 is separated by "
         */ 
        private static int NumSeparateSymbolBegin(string s)
        {
            if (s.Length > 0)
            {
                if (s[0] == '[')
                {
                    return 0;
                }
                else if (s[0] == '"')
                {
                    return 1;
                }
            }

            return -1;
        }

        /*
         * If s is separed by ] or "
         * -1 it is not separated
         *  0 is separated by ]
         *  1 is separated by "
         * Number parameter just for safety, it used as a flag whether we search 
         * identical separation (would like to have true until method return number of sequence ending with single ]
         */
        private static int NumSeparateSymbolEnd(string s, int numSeparator)
        {
            // Counts trailing runs of each closing symbol; an odd count means the last one is a
            // real closing quote and not an escaped doubled one, e.g. "a]]" counts 2 and is not
            // closing, "a]]]" counts 3 and is.
            char[] endSep = { ']', '"' };
            for (int i = 0; i < endSep.Length; i++)
            {
                int numEndSep = 0;
                int j = s.Length - 1;
                for (; j >= 0 && s[j] == endSep[i]; j--)
                {
                    ++numEndSep;
                }

                // the whole string consists of separator symbols, so the opening one is not counted
                if (j < 0 && numSeparator == i && s.Length > 0)
                {
                    --numEndSep;
                }

                if (numEndSep % 2 == 1)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Shifts every part one level toward the name, for when a one-part-short name was read;
        /// the server becomes empty.
        /// </summary>
        internal void MoveRight()
        {
            name = schemaName;
            schemaName = databaseName;
            databaseName = serverName;
            serverName = string.Empty;
        }

        internal static ObjectName GetObjectName(Token nameToken)
        {
            return nameToken == null ? null : new ObjectName(ParsedTreeHelper.GetTextWithoutComment(nameToken));
        }

        /// <summary>
        /// Static method for unquooting object names, ref will be more faster
        /// </summary>
        /// <param name="s"></param>
        internal static void UnQuoteString(ref string s)
        {
            int len = s.Length;

            if (len < 2)
            {
                return;
            }

            if (s[0] == '"' && s[len - 1] == '"')
            {
                // Strips the outer quotes and reduces doubled quotes inside to one, e.g. "a""b" in
                // double quotes becomes a"b.
                s = s.Remove(len - 1, 1).Remove(0, 1);
                s = s.Replace("\"\"", "\"");
            }
            else if (s[0] == '[' && s[len - 1] == ']')
            {
                s = s.Remove(len - 1, 1).Remove(0, 1);
                s = s.Replace("]]", "]");
            }
        }

        /// <summary>
        /// Override contracted default ToString()
        /// Write SQL representation string object name
        /// </summary>
        /// <returns>Returns full quoted object name with topmost parent</returns>
        public override string ToString()
        {
            var result = new StringBuilder(64);

            // Empty parts are skipped, so a bare name is written as just [name] with no leading
            // dots.
            if (!string.IsNullOrEmpty(serverName))
            {
                result.Append(StringHelper.QuoteString(serverName, StringHelper.QuoteType.SquareBracket));
                result.Append(".");
            }

            if (!string.IsNullOrEmpty(databaseName))
            {
                result.Append(StringHelper.QuoteString(databaseName, StringHelper.QuoteType.SquareBracket));
                result.Append(".");
            }

            if (!string.IsNullOrEmpty(schemaName))
            {
                result.Append(StringHelper.QuoteString(schemaName, StringHelper.QuoteType.SquareBracket));
                result.Append(".");
            }

            if (!string.IsNullOrEmpty(name))
            {
                result.Append(StringHelper.QuoteString(name, StringHelper.QuoteType.SquareBracket));
            }

            return result.ToString();
        }

        public override int GetHashCode()
        {
            // Uses only schema and name, matching what the usage and dependency code compares.
            return schemaName.GetHashCode() ^ name.GetHashCode();
        }
    }
}
