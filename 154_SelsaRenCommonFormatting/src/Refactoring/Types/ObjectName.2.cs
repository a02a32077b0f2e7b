/*
 * Parses a dotted SQL identifier of up to five parts and rebuilds it as text. The parts are, from
 * the right, name, schema, database, server and an extra server part, and each records whether it
 * was written with square brackets or double quotes. Parsing runs SplitNames, which splits on dots
 * but keeps quoted parts whole. InitializeWithString then fills the slots from the right, and
 * UnqouteNames strips the quotes and records their types. GetText rebuilds the identifier with the
 * recorded quoting, while ToString brackets every part. MoveLeft and MoveRight shift parts between
 * slots. A MetadataHelper-based hash is cached and cleared whenever the name or schema changes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Helpers;

namespace SelsaRen.Common.Formatting.Refactoring.Types
{
    public class ObjectName
    {
        protected string m_name;
        protected string m_schemaName;
        private string m_databaseName;
        private string m_serverName;
        /// <summary>
        /// The fifth part from the right; it is filled only when the identifier has five or more
        /// parts.
        /// </summary>
        private string m_serverNameWithColumn;

        private StringHelper.QuoteType m_quoteName;
        private StringHelper.QuoteType m_quoteSchema;
        private StringHelper.QuoteType m_quoteDatabase;
        private StringHelper.QuoteType m_quoteServer;
        private StringHelper.QuoteType m_quoteServerNameWithColumn;

        /// <summary>
        /// Cached result of GetHashCode(MetadataHelper); 0 means not computed. If the helper itself
        /// returns 0, the hash is recomputed on every call.
        /// </summary>
        private int m_hashCode;
        /// <summary>
        /// Number of parts minus one, as counted by SplitNames. For example, "dbo.t" gives 1, and
        /// parts beyond the fifth still count.
        /// </summary>
        private int m_typed;

        public ObjectName()
        {
            Initialize();
        }

        public ObjectName(string identifier)
        {
            Initialize();
            InitializeWithString(identifier);
        }


        internal string Name
        {
            get { return m_name; }
            set
            {
                m_name = value;
                ResetHash();
            }
        }

        internal string SchemaName
        {
            get { return m_schemaName; }
            set
            {
                m_schemaName = value;
                ResetHash();
            }
        }

        /// <summary>
        /// Unlike the Name and SchemaName setters, this setter and the other part setters below
        /// leave the cached hash untouched.
        /// </summary>
        internal string DatabaseName
        {
            get { return m_databaseName; }
            set { m_databaseName = value; }
         }

        internal string ServerName
        {
            get { return m_serverName; }
            set { m_serverName = value; }
        }

        internal string ServerNameWithColumn
        {
            get { return m_serverNameWithColumn; }
            set { m_serverNameWithColumn = value; }
        }

        internal StringHelper.QuoteType QuoteName
        {
            get { return m_quoteName; }
            set { m_quoteName = value; }
        }

        internal StringHelper.QuoteType QuoteSchema
        {
            get { return m_quoteSchema; }
            set { m_quoteSchema = value; }
        }

        internal StringHelper.QuoteType QuoteDatabase
        {
            get { return m_quoteDatabase; }
            set { m_quoteDatabase = value; }
        }

        internal StringHelper.QuoteType QuoteServer
        {
            get { return m_quoteServer; }
            set { m_quoteServer = value; }
        }

        internal StringHelper.QuoteType QuoteServerNameWithColumn
        {
            get { return m_quoteServerNameWithColumn; }
            set { m_quoteServerNameWithColumn = value; }
        }

        /// <summary>
        /// The fifth part (ServerNameWithColumn) is not checked here.
        /// </summary>
        internal bool HasOnlyName
        {
            get
            {
                return string.IsNullOrEmpty(m_schemaName) && string.IsNullOrEmpty(m_databaseName) &&
                       string.IsNullOrEmpty(m_serverName);
            }
        }

        internal int Typed
        {
            get { return m_typed; }
        }


        /// <summary>
        /// Empty strings rather than nulls let the hashing and text-building code use unset parts
        /// without null checks. Quote fields keep their default enum value.
        /// </summary>
        private void Initialize()
        {
            m_name = string.Empty;
            m_schemaName = string.Empty;
            m_databaseName = string.Empty;
            m_serverName = string.Empty;
            m_serverNameWithColumn = string.Empty;
            m_typed = 0;
            ResetHash();
        }

        /// <summary>
        /// Example: "srv.db.dbo.[my.t]" splits into four parts, so m_typed is 3. Walking from the
        /// last part, name becomes "[my.t]", schema "dbo", database "db" and server "srv".
        /// Unquoting then turns the name into "my.t" with SquareBracket. A sixth or later part hits
        /// the default case and is dropped.
        /// </summary>
        private void InitializeWithString(string identifier)
        {
            List<string> subStrings = SplitNames(identifier);
            m_typed = subStrings.Count - 1;
            int i = 0;
            for (int j=subStrings.Count-1; j >= 0; )
            {
                switch (i)
                {
                    case 0:
                        m_name = subStrings[j];
                        break;
                    case 1:
                        m_schemaName = subStrings[j];
                        break;
                    case 2:
                        m_databaseName = subStrings[j];
                        break;
                    case 3:
                        m_serverName = subStrings[j];
                        break;
                    case 4:
                        m_serverNameWithColumn = subStrings[j];
                        break;
                    default:
                        break;
                }
                i++;
                j--;
            }

            // Quotes are stripped only after every slot is filled, so each slot records its own
            // quote type.
            UnqouteNames();
            ResetHash();
        }

        
        /// <summary>
        /// Splits on dots but joins pieces back together inside a quoted part. For example,
        /// "[a.b].c" gives "[a.b]" and "c". An unclosed quote keeps the rest of the text as the
        /// last part.
        /// </summary>
        private static List<string> SplitNames(string id)
        {
            // Because string.Split also cuts at dots inside quotes, quoted pieces are glued back
            // together here. isConnected is true while an opened quote is still unclosed, and
            // prevSeparator holds which quote opened it (0 for a square bracket, 1 for a double
            // quote).
            List<string> res = new List<string>(5);
            string[] parts = id.Split(new char[] { '.' });
            bool isConnected = false;
            string s2 = string.Empty;
            int prevSeparator = -1;
            foreach (string s in parts)
            {
                if (isConnected)
                {
                    // Puts back the dot that Split removed.
                    s2 = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", s2, s);
                    if (prevSeparator >= 0)
                    {
                        // The group closes only when a piece ends in an odd run of the same
                        // closing character that opened it. For "[a.b]", the piece "[a" opens with
                        // 0 and "b]" ends with 0, producing "[a.b]".
                        if (prevSeparator == NumSeparateSymbolEnd(s, -1))
                        {
                            res.Add(s2);
                            isConnected = false;
                            s2 = string.Empty;
                            prevSeparator = -1;
                        }
                    }
                }
                else
                {
                    int numBegin = NumSeparateSymbolBegin(s);
                    int numEnd = NumSeparateSymbolEnd(s, numBegin);
                    // A piece that opens and closes itself, such as "[t]" (begin 0, end 0), is
                    // added whole. A piece like "[a" (begin 0, end -1) starts a group instead.
                    if (numBegin >= 0 && numBegin != numEnd)
                    {
                        isConnected = true;
                        prevSeparator = numBegin;
                        s2 = s;
                    } else if (numBegin >= 0 && numBegin == numEnd) {
                        res.Add(s);
                    } else {
                        res.Add(s);
                    }
                }
            }
            if (isConnected)
            {
                res.Add(s2);
            }
            return res;
        }
        
        private void UnqouteNames()
        {
            m_quoteName = UnqouteString(ref m_name);
            m_quoteSchema = UnqouteString(ref m_schemaName);
            m_quoteDatabase = UnqouteString(ref m_databaseName);
            m_quoteServer = UnqouteString(ref m_serverName);
            m_quoteServerNameWithColumn = UnqouteString(ref m_serverNameWithColumn);
        }
        
        /// <summary>
        /// Returns 0 for '[' and 1 for '"', the same indexes NumSeparateSymbolEnd uses for ']' and
        /// '"', so opening and closing results can be compared directly. Returns -1 for an unquoted
        /// or empty piece.
        /// </summary>
        private static int NumSeparateSymbolBegin(string s)
        {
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
        /// Counts the trailing run of ']' and then of '"'. An odd run means a real closing quote,
        /// because doubled closers are escapes: "a]]" ends in two, so it does not close, while "a]"
        /// does. Returns the index of the first character with an odd run, or -1 if neither has
        /// one.
        /// </summary>
        private static int NumSeparateSymbolEnd(string s, int numSeparator)
        {
            char[] separator = new char[] { ']', '"' };

            for (int j = 0; j < separator.Length; j++)
            {
                int num = 0;
                int i;
                for (i = s.Length - 1; i >= 0; i--)
                {
                    if (s[i] != separator[j])
                    {
                        break;
                    }
                    num++;
                }

                // When the whole piece is that quote character, its opening character was counted
                // too, so it is removed. For '""' with separator 1, the run of 2 becomes 1, which
                // is odd, so the piece closes itself. A lone '"' drops to 0 and stays open.
                if (i < 0 && numSeparator == j && s.Length > 0)
                {
                    num--;
                }

                if (num % 2 == 1)
                {
                    return j;
                }
            }

            return -1;
        }

        /// <summary>
        /// Every part moves one slot toward the name, so the old name is lost and the fifth slot
        /// empties. For example, "db.dbo.t" becomes name "dbo" and schema "db". Quote types move in
        /// step, while m_typed is not changed.
        /// </summary>
        internal void MoveRight()
        {
            m_name = m_schemaName;
            m_schemaName = m_databaseName;
            m_databaseName = m_serverName;
            m_serverName = m_serverNameWithColumn;
            m_serverNameWithColumn = string.Empty;

            m_quoteName = m_quoteSchema;
            m_quoteSchema = m_quoteDatabase;
            m_quoteDatabase = m_quoteServer;
            m_quoteServer = m_quoteServerNameWithColumn;
            m_quoteServerNameWithColumn = StringHelper.QuoteType.None;
            ResetHash();
        }

        /// <summary>
        /// The reverse of MoveRight: the name slot empties, and the old fifth part is overwritten
        /// by the server part.
        /// </summary>
        internal void MoveLeft()
        {
            m_serverNameWithColumn = m_serverName;
            m_serverName = m_databaseName;
            m_databaseName = m_schemaName;
            m_schemaName = m_name;
            m_name = string.Empty;

            m_quoteServerNameWithColumn = m_quoteServer;
            m_quoteServer = m_quoteDatabase;
            m_quoteDatabase = m_quoteSchema;
            m_quoteSchema = m_quoteName;
            m_quoteName = StringHelper.QuoteType.None;
            ResetHash();
        }

        /// <summary>
        /// Compares database, schema and name through the helper's string comparison. Server parts
        /// are ignored here, unlike in Equals.
        /// </summary>
        internal bool EqualsInSelect(ObjectName other, MetadataHelper helper)
        {
            if (other == null)
            {
                return false;
            }
            if (helper.EqualsString(m_databaseName, other.DatabaseName) &&
                helper.EqualsString(m_schemaName, other.SchemaName) && helper.EqualsString(m_name, other.Name))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Quote types keep their defaults. An ISql2005Object that is not schema-scoped keeps the
        /// empty schema set by Initialize.
        /// </summary>
        internal static ObjectName GetObjectName(ISqlObject obj)
        {
            ObjectName res = new ObjectName();
            res.Name = obj.Name;
            ISql2005SchemaScopedObject schemaObj = obj as ISql2005SchemaScopedObject;
            if (schemaObj != null)
            {
                res.SchemaName = schemaObj.SchemaName;
            }
            else if (!(obj is ISql2005Object))
            {
                res.SchemaName = obj.Owner;
            }
            return res;
        }

        /// <summary>
        /// The hash is computed by the helper only while the cached value is 0, so any setter that
        /// calls ResetHash forces a recompute.
        /// </summary>
        internal int GetHashCode(MetadataHelper metadataHelper)
        {
            if (m_hashCode == 0)
            {
                m_hashCode = metadataHelper.EvaluateHashCode(this);
            }
            return m_hashCode;
        }
        
        internal void ResetHash()
        {
            m_hashCode = 0;
        }
        
        /// <summary>
        /// Square brackets are added only to non-empty, currently unquoted parts that
        /// StringHelper.NeedQuoteSqlName flags. Quote types already recorded are kept.
        /// </summary>
        internal void SetNeedQuote()
        {
            if (!string.IsNullOrEmpty(m_serverNameWithColumn) && m_quoteServerNameWithColumn == StringHelper.QuoteType.None && StringHelper.NeedQuoteSqlName(m_serverNameWithColumn))
            {
                m_quoteServerNameWithColumn = StringHelper.QuoteType.SquareBracket;
            }
            if (!string.IsNullOrEmpty(m_name) && m_quoteName == StringHelper.QuoteType.None && StringHelper.NeedQuoteSqlName(m_name))
            {
                m_quoteName = StringHelper.QuoteType.SquareBracket;
            }
            if (!string.IsNullOrEmpty(m_schemaName) && m_quoteSchema == StringHelper.QuoteType.None && StringHelper.NeedQuoteSqlName(m_schemaName))
            {
                m_quoteSchema = StringHelper.QuoteType.SquareBracket;
            }
            if (!string.IsNullOrEmpty(m_databaseName) && m_quoteDatabase == StringHelper.QuoteType.None && StringHelper.NeedQuoteSqlName(m_databaseName))
            {
                m_quoteDatabase = StringHelper.QuoteType.SquareBracket;
            }
            if (!string.IsNullOrEmpty(m_serverName) && m_quoteServer == StringHelper.QuoteType.None && StringHelper.NeedQuoteSqlName(m_serverName))
            {
                m_quoteServer = StringHelper.QuoteType.SquareBracket;
            }
        }

        /// <summary>
        /// Clears only the quote flags, leaving the text as it is, so GetText then writes bare
        /// parts.
        /// </summary>
        internal void Unqoute()
        {
            m_quoteServerNameWithColumn = StringHelper.QuoteType.None;
            m_quoteName = StringHelper.QuoteType.None;
            m_quoteSchema = StringHelper.QuoteType.None;
            m_quoteDatabase = StringHelper.QuoteType.None;
            m_quoteServer = StringHelper.QuoteType.None;
        }

        /// <summary>
        /// A null token gives null. Otherwise the token text, with comments removed, is parsed as a
        /// full identifier.
        /// </summary>
        internal static ObjectName GetObjectName(Token nameToken)
        {
            if (nameToken != null)
            {
                return new ObjectName(ParsedTreeHelper.GetTextWithoutComment(nameToken));
            }
            return null;
        }
        
        /// <summary>
        /// Strips one matching outer pair and turns doubled closers back into single ones. For
        /// example, "[a]]b]" becomes "a]b" with SquareBracket. A string shorter than 2 characters,
        /// or one with mismatched ends such as "[a\"", is left unchanged and returns None.
        /// </summary>
        internal static StringHelper.QuoteType UnqouteString(ref string s)
        {
            int len = s.Length;
            if (len < 2)
            {
                return StringHelper.QuoteType.None;
            }
            if (s[0] == '\"' && s[len - 1] == '\"')
            {
                s = s.Remove(len - 1, 1).Remove(0, 1);
                s = s.Replace("\"\"", "\"");
                return StringHelper.QuoteType.DoubleQuote;
            }
            if (s[0] == '[' && s[len - 1] == ']')
            {
                s = s.Remove(len - 1, 1).Remove(0, 1);
                s = s.Replace("]]", "]");
                return StringHelper.QuoteType.SquareBracket;
            }
            return StringHelper.QuoteType.None;
        }

        /// <summary>
        /// Every non-empty part is bracketed whatever its recorded quote type, and empty parts are
        /// skipped. For example, after MoveLeft on "t" the output is "[t]." because only the schema
        /// slot is filled.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(64);
            if (!String.IsNullOrEmpty(m_serverNameWithColumn))
            {
                sb.Append(StringHelper.QuoteString(m_serverNameWithColumn, StringHelper.QuoteType.SquareBracket)); sb.Append(".");
            }
            if (!String.IsNullOrEmpty(m_serverName))
            {
                sb.Append(StringHelper.QuoteString(m_serverName, StringHelper.QuoteType.SquareBracket)); sb.Append(".");
            }
            if (!String.IsNullOrEmpty(m_databaseName))
            {
                sb.Append(StringHelper.QuoteString(m_databaseName, StringHelper.QuoteType.SquareBracket)); sb.Append(".");
            }
            if (!String.IsNullOrEmpty(m_schemaName))
            {
                sb.Append(StringHelper.QuoteString(m_schemaName, StringHelper.QuoteType.SquareBracket)); sb.Append(".");
            }
            if (!String.IsNullOrEmpty(m_name))
            {
                sb.Append(StringHelper.QuoteString(m_name, StringHelper.QuoteType.SquareBracket));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Uses each part's recorded quote type, so text parsed by InitializeWithString comes back
        /// in its original quoting style.
        /// </summary>
        public string GetText()
        {
            StringBuilder sb = new StringBuilder(64);
            if (!String.IsNullOrEmpty(m_serverNameWithColumn))
            {
                sb.Append(StringHelper.QuoteString(m_serverNameWithColumn, m_quoteServerNameWithColumn)); sb.Append(".");
            }
            if (!String.IsNullOrEmpty(m_serverName))
            {
                sb.Append(StringHelper.QuoteString(m_serverName, m_quoteServer)); sb.Append(".");
            }
            if (!String.IsNullOrEmpty(m_databaseName))
            {
                sb.Append(StringHelper.QuoteString(m_databaseName, m_quoteDatabase)); sb.Append(".");
            }
            if (!String.IsNullOrEmpty(m_schemaName))
            {
                sb.Append(StringHelper.QuoteString(m_schemaName, m_quoteSchema)); sb.Append(".");
            }
            if (!String.IsNullOrEmpty(m_name))
            {
                sb.Append(StringHelper.QuoteString(m_name, m_quoteName));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Uses ordinary case-sensitive string hashes of schema and name, separately from the
        /// MetadataHelper-based cache. Both strings must be non-null; Initialize starts them as
        /// empty strings.
        /// </summary>
        public override int GetHashCode()
        {
            return m_schemaName.GetHashCode() ^ m_name.GetHashCode();
        }

        /// <summary>
        /// The new instance runs Initialize first, so the copy starts with Typed 0 and an
        /// uncomputed hash, whatever the source holds.
        /// </summary>
        public ObjectName Clone()
        {
            return new ObjectName()
            {
                m_name = this.m_name,
                m_schemaName = this.m_schemaName,
                m_databaseName = this.m_databaseName,
                m_serverName = this.m_serverName,
                m_serverNameWithColumn = this.m_serverNameWithColumn,
                m_quoteName = this.m_quoteName,
                m_quoteSchema = this.m_quoteSchema,
                m_quoteDatabase = this.m_quoteDatabase,
                m_quoteServer = this.m_quoteServer,
                m_quoteServerNameWithColumn = this.m_quoteServerNameWithColumn
            };
        }

        /// <summary>
        /// Compares name, schema, database and server through the helper, ignoring the fifth part.
        /// A null obj throws NullReferenceException.
        /// </summary>
        public bool Equals(ObjectName obj, MetadataHelper source)
        {
            if (source.EqualsString(this.Name, obj.Name) &&
                source.EqualsString(this.SchemaName, obj.SchemaName) &&
                source.EqualsString(this.DatabaseName, obj.DatabaseName) &&
                source.EqualsString(this.ServerName, obj.ServerName)
                )
            {
                return true;
            }
            return false;
        }

    }
}
