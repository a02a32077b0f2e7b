using System;
using System.Collections.Generic;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Internal
{
    /// <summary>
    /// A class that represents object name
    /// </summary>
    internal class ObjectName
    {
        #region Internal properties

        /// <summary>
        /// Gets name of the object name
        /// </summary>
        internal string Name { get; private set; }
        #endregion

        #region Private fields

        /// <summary>
        /// Name of column
        /// </summary>
        private string m_columnName;

        /// <summary>
        /// Name of database
        /// </summary>
        private string m_databaseName;

        /// <summary>
        /// Name of schema
        /// </summary>
        private string m_schemaName;

        /// <summary>
        /// Name of server
        /// </summary>
        private string m_serverName;
        #endregion

        #region Constructor and destructor

        /// <summary>
        /// Public constructor of <see cref="ObjectName"/>
        /// </summary>
        public ObjectName()
        {
            Initialize();
        }

        /// <summary>
        /// Public constructor of <see cref="ObjectName"/>
        /// </summary>
        /// <param name="identifier">Name of the identifier</param>
        public ObjectName(string identifier)
        {
            Initialize();

            InitializeWithString(identifier);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Initialize this object
        /// </summary>
        private void Initialize()
        {
            Name = string.Empty;
            m_schemaName = string.Empty;
            m_databaseName = string.Empty;
            m_serverName = string.Empty;
            m_columnName = string.Empty;
        }

        /// <summary>
        /// Initialize object with string.
        /// </summary>
        /// <param name="identificator">Identifier suitable for parsing with T-SQL ParseName function.</param>
        private void InitializeWithString(string identificator)
        {
            //I did it differently from ParseName, because I suppose there can be dots in names of objects
            List<string> identifiers = SplitNames(identificator);

            int count = 0;
            // Parts are read from the right, so the last part is always the object name, the one
            // before it the schema, then database, then server. For "srv.db.dbo.T" this gives Name
            // "T", schema "dbo", database "db" and server "srv".
            for (int i = identifiers.Count - 1; i >= 0; count++, i--)
            {
                switch (count)
                {
                    case 0:
                        Name = identifiers[i];
                        break;
                    case 1:
                        m_schemaName = identifiers[i];
                        break;
                    case 2:
                        m_databaseName = identifiers[i];
                        break;
                    case 3:
                        m_serverName = identifiers[i];
                        break;
                    // A fifth part from the right goes to the column name, and any parts beyond
                    // five are ignored.
                    case 4:
                        m_columnName = identifiers[i];
                        break;
                }
            }

            // Unquoting runs after the split, so an escaped "]]" or a doubled quote inside a part
            // is still intact while the dots are being matched.
            UnquoteNames();
        }

        /// <summary>
        /// Number of symbol that separate begin counting method
        /// </summary>
        /// <param name="s">string</param>
        /// <returns>number of symbol that separate begin</returns>
        private static int NumSeparateSymbolBegin(string s)
        {
            // An empty part, as from "a..b", has no opening quote, so it is kept as a plain part.
            if (s.Length > 0)
            {
                // Returns the index of the matching closer in the separator array used at the end:
                // 0 for '[' with ']', and 1 for '"' with '"'.
                if (s[0] == '[') return 0;
                if (s[0] == '"') return 1;
            }
            return -1;
        }

        /// <summary>
        /// Number of symbol that separate end counting method
        /// </summary>
        /// <param name="s">string</param>
        /// <param name="numSeparator">number of symbol that separate</param>
        /// <returns>number of symbol that separate end</returns>
        private static int NumSeparateSymbolEnd(string s, int numSeparator)
        {
            // The order must match the indices returned for the opening symbol: ']' at 0 and '"'
            // at 1.
            char[] Separators = { ']', '"' };
            for (int j = 0; j < Separators.Length; j++)
            {
                int i = 0;
                int index = s.Length - 1;
                // Counts the run of this closer at the end of the part. An escaped closer is
                // doubled, so only an odd count means the quote really ends here. For "a]]" the
                // count is 2 and the quote stays open, while "a]]]" gives 3 and the quote closes.
                while (index >= 0 && s[index] == Separators[j])
                {
                    i++; index--;
                }
                // When the whole part is made of the same symbol that also opened it, the opening
                // symbol is not part of the closing run. For the part "[]]]" nothing is dropped
                // because '[' is not ']', but for a lone '"' the count falls from 1 to 0 and the
                // quote stays open.
                if ((index < 0) && (numSeparator == j) && (s.Length > 0))
                    i--;
                if (i % 2 == 1) return j;
            }
            return -1;
        }

        /// <summary>
        /// Split qualified object name to multipart
        /// </summary>
        /// <param name="id">fully qualified name from a database page</param>
        /// <returns>list of multipart names</returns>
        private static List<string> SplitNames(string id)
        {
            List<string> notesArray = new List<string>(5);
            // Dots are split first, and pieces of a quoted name that contained dots are joined
            // again below, so "[a.b].c" gives two parts, "[a.b]" and "c".
            string[] names = id.Split(new char[] { '.' });

            bool wasBrokenByDot = false;
            string toAdd = string.Empty;
            int numSeparator = -1;

            foreach (string name in names)
            {
                if (wasBrokenByDot)
                {
                    toAdd = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", toAdd, name);
                    // Only a closer of the same kind as the opener ends the joined part, with -1
                    // passed because the piece does not start the quote. If no closer ever comes,
                    // the pending piece is added after the loop.
                    if (numSeparator >= 0 && numSeparator == NumSeparateSymbolEnd(name, -1))
                    {
                        notesArray.Add(toAdd);
                        wasBrokenByDot = false;
                        toAdd = string.Empty;
                        numSeparator = -1;
                    }
                }
                else
                {
                    int numSeparatorBegin = NumSeparateSymbolBegin(name);
                    int numSeparatorEnd = NumSeparateSymbolEnd(name, numSeparatorBegin);

                    // The quote opens but does not close within this piece, so the name carried a
                    // dot, and the following pieces are appended until the closer is found.
                    if (numSeparatorBegin >= 0 && numSeparatorBegin != numSeparatorEnd)
                    {
                        wasBrokenByDot = true;
                        numSeparator = numSeparatorBegin;
                        toAdd = name;
                    }
                    else if (numSeparatorBegin >= 0 && numSeparatorBegin == numSeparatorEnd)
                    {
                        notesArray.Add(name);
                    }
                    else
                    {
                        notesArray.Add(name);
                    }
                }
            }
            if (wasBrokenByDot)
            {
                notesArray.Add(toAdd);
            }
            return notesArray;
        }

        /// <summary>
        /// Unquote names.
        /// </summary>
        private void UnquoteNames()
        {
            Name = UnquoteString(Name);

            m_schemaName = UnquoteString(m_schemaName);
            m_databaseName = UnquoteString(m_databaseName);
            m_serverName = UnquoteString(m_serverName);
            m_columnName = UnquoteString(m_columnName);
        }

        /// <summary>
        /// Unquote string by deleting brackets around objectName or single quotes and replacing
        /// double append by single apostrophe.
        /// </summary>
        /// <param name="objectName">Name of identifier.</param>
        /// <returns>Unquoted string.</returns>
        private static string UnquoteString(string objectName)
        {
            // In second case I check only first and last symbol, without proper checking, because
            // conditions are exclusive.
            int len = objectName.Length;

            // A string of 0 or 1 characters cannot hold a pair of quotes and is returned as it is.
            if (len < 2)
                return objectName;

            // Double quotes and brackets are handled apart because each doubles only its own
            // closing symbol as an escape. A part opened by one and closed by the other is left
            // unchanged.
            if (objectName[0] == '"' & objectName[len - 1] == '"')
            {
                // Removing brackets.
                objectName = objectName.Remove(len - 1, 1).Remove(0, 1);
                // New two " convert to one.
                objectName = objectName.Replace("\"\"", "\"");
            }
            else if (objectName[0] == '[' & objectName[len - 1] == ']')
            {
                // Removing brackets.
                objectName = objectName.Remove(len - 1, 1).Remove(0, 1);
                // New two ] convert to one.
                objectName = objectName.Replace("]]", "]");
            }
            return objectName;
        }

        #endregion
    }
}
