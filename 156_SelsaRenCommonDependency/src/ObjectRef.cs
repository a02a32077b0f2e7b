/*
 * ObjectRef holds a SQL identifier in five slots, server, database, schema, object and column,
 * each with its unquoted text, the quote style it came with and whether it was written in the
 * source. InitializeWithString splits a dotted name while respecting [..] and ".." quoting,
 * right-aligns the parts so the last lands in the object slot, and strips quotes into
 * m_quoteTypes. Equality and hashing go through the attached DatabaseInfo's IdComparer over the
 * bracketed four-part text, so the column slot never affects them. The hash is cached and cleared
 * whenever a name setter or DropCache runs.
 */
namespace SelsaRen.Common.Dependency
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Text;

    public class ObjectRef : IEquatable<ObjectRef>
    {
        protected const int ColumnNameIndex = 4;
        protected const int DatabaseNameIndex = 1;
        protected const int NamesCount = 5;
        protected const int ObjectNameIndex = 3;
        protected const int SchemaNameIndex = 2;
        protected const int ServerNameIndex = 0;
        /// <summary>
        /// Indexed by the constants above; text is stored unquoted.
        /// </summary>
        protected internal string[] m_names = new string[NamesCount];
        protected DatabaseInfo m_dbInfo;
        /// <summary>
        /// Zero means not yet computed, so a real hash of zero is recomputed on each call.
        /// </summary>
        private int m_hashCode;
        /// <summary>
        /// Slot where the first written part landed: 3 for "t", 2 for "s.t", 0 for four or five
        /// parts.
        /// </summary>
        protected int m_parsedIndex;
        private readonly bool[] m_parsedNames = new bool[NamesCount];
        private readonly QuoteType[] m_quoteTypes = new QuoteType[NamesCount];

        /// <summary>
        /// Every slot starts as an empty string, never null.
        /// </summary>
        internal ObjectRef()
        {
            for (int i = 0; i < NamesCount; i++)
            {
                this.m_names[i] = string.Empty;
                this.m_quoteTypes[i] = QuoteType.None;
                this.m_parsedNames[i] = false;
            }
            this.m_hashCode = 0;
        }

        public string ColumnName
        {
            get
            {
                return this.m_names[ColumnNameIndex];
            }
            set
            {
                // No cache drop or unquoting, because the column text is outside the hash.
                this.m_names[ColumnNameIndex] = value;
            }
        }

        public string DatabaseName
        {
            get
            {
                return this.m_names[DatabaseNameIndex];
            }
            set
            {
                // Name setters drop the cached hash first, since the name feeds it, then strip any
                // quotes from the new value and remember the style: "[my db]" is stored as my db
                // with SquareBracket.
                this.DropCache();
                this.m_names[DatabaseNameIndex] = value;
                this.m_quoteTypes[DatabaseNameIndex] = UnqouteString(ref this.m_names[DatabaseNameIndex]);
            }
        }

        public QuoteType DatabaseQuoteType
        {
            get
            {
                return this.m_quoteTypes[DatabaseNameIndex];
            }
            set
            {
                // Quote-style setters leave the hash alone, since hashing always uses brackets.
                this.m_quoteTypes[DatabaseNameIndex] = value;
            }
        }

        internal IdComparer IdComparer
        {
            get
            {
                // Null when no DatabaseInfo is attached; GetHashCode then stays 0.
                if (this.m_dbInfo != null)
                {
                    return this.m_dbInfo.IdComparator;
                }
                return null;
            }
        }

        internal string InternalSchemaName
        {
            get
            {
                // Raw stored schema, bypassing the Dependency override that can report "*".
                return this.m_names[SchemaNameIndex];
            }
        }

        internal bool IsParsedDatabaseName
        {
            get
            {
                return this.m_parsedNames[DatabaseNameIndex];
            }
            set
            {
                this.m_parsedNames[DatabaseNameIndex] = value;
            }
        }

        internal bool IsParsedObjectName
        {
            get
            {
                return this.m_parsedNames[ObjectNameIndex];
            }
            set
            {
                this.m_parsedNames[ObjectNameIndex] = value;
            }
        }

        internal bool IsParsedSchemaName
        {
            get
            {
                return this.m_parsedNames[SchemaNameIndex];
            }
            set
            {
                this.m_parsedNames[SchemaNameIndex] = value;
            }
        }

        public string ObjectName
        {
            get
            {
                return this.m_names[ObjectNameIndex];
            }
            set
            {
                this.DropCache();
                this.m_names[ObjectNameIndex] = value;
                this.m_quoteTypes[ObjectNameIndex] = UnqouteString(ref this.m_names[ObjectNameIndex]);
            }
        }

        public QuoteType ObjectQuoteType
        {
            get
            {
                return this.m_quoteTypes[ObjectNameIndex];
            }
            set
            {
                this.m_quoteTypes[ObjectNameIndex] = value;
            }
        }

        public string QuotedDatabaseName
        {
            get
            {
                // Re-quotes with the original style, so a name written in double quotes comes back
                // in double quotes.
                return QuoteString(this.DatabaseName, this.DatabaseQuoteType);
            }
        }

        public string QuotedObjectName
        {
            get
            {
                return QuoteString(this.ObjectName, this.ObjectQuoteType);
            }
        }

        public string QuotedSchemaName
        {
            get
            {
                return QuoteString(this.InternalSchemaName, this.SchemaQuoteType);
            }
        }

        public string QuotedServerName
        {
            get
            {
                return QuoteString(this.ServerName, this.ServerQuoteType);
            }
        }

        public virtual string SchemaName
        {
            get
            {
                return this.m_names[SchemaNameIndex];
            }
            set
            {
                this.DropCache();
                this.m_names[SchemaNameIndex] = value;
                this.m_quoteTypes[SchemaNameIndex] = UnqouteString(ref this.m_names[SchemaNameIndex]);
            }
        }

        public QuoteType SchemaQuoteType
        {
            get
            {
                return this.m_quoteTypes[SchemaNameIndex];
            }
            set
            {
                this.m_quoteTypes[SchemaNameIndex] = value;
            }
        }

        public string ServerName
        {
            get
            {
                return this.m_names[ServerNameIndex];
            }
            set
            {
                this.DropCache();
                this.m_names[ServerNameIndex] = value;
                this.m_quoteTypes[ServerNameIndex] = UnqouteString(ref this.m_names[ServerNameIndex]);
            }
        }

        public QuoteType ServerQuoteType
        {
            get
            {
                return this.m_quoteTypes[ServerNameIndex];
            }
            set
            {
                this.m_quoteTypes[ServerNameIndex] = value;
            }
        }

        public bool Equals(ObjectRef other)
        {
            return this.IdComparer.Equals(this, other);
        }

        public void ConvertToColumn()
        {
            // Acts only while the column slot is empty. Written parts shift one slot right so the
            // last becomes the column, slots up to m_parsedIndex are emptied, then defaults are
            // filled. Trace "d..t.c" (m_parsedIndex 0): column c, object t, schema empty, database
            // d; database d was written, so the unwritten schema after it gets DefaultSchema.
            if (string.IsNullOrEmpty(this.m_names[ColumnNameIndex]))
            {
                for (int index = ObjectNameIndex; index >= this.m_parsedIndex; index--)
                {
                    this.m_names[index + 1] = this.m_names[index];
                    this.m_quoteTypes[index + 1] = this.m_quoteTypes[index];
                    this.m_parsedNames[index + 1] = this.m_parsedNames[index];
                }
                for (int i = 0; i <= this.m_parsedIndex; i++)
                {
                    this.m_names[i] = string.Empty;
                    this.m_quoteTypes[i] = QuoteType.None;
                    this.m_parsedNames[i] = false;
                }
                bool foundName = false;
                // A slot is filled only if it was not written and a written slot came earlier in
                // this range; slots before the first written one stay empty, and with no
                // DatabaseInfo nothing is filled.
                for (int j = this.m_parsedIndex; j <= SchemaNameIndex; j++)
                {
                    if (this.m_parsedNames[j] || (this.m_dbInfo == null))
                    {
                        foundName = true;
                        continue;
                    }
                    if (foundName)
                    {
                        switch (j)
                        {
                            case ServerNameIndex:
                                this.m_names[j] = this.m_dbInfo.ServerName;
                                break;

                            case DatabaseNameIndex:
                                this.m_names[j] = this.m_dbInfo.DatabaseName;
                                break;

                            case SchemaNameIndex:
                                this.m_names[j] = this.m_dbInfo.DefaultSchema;
                                break;
                        }
                    }
                }
            }
        }

        public override int GetHashCode()
        {
            // Computed lazily through IdComparer; stays 0 without a DatabaseInfo.
            if ((this.m_hashCode == 0) && (this.IdComparer != null))
            {
                this.m_hashCode = this.IdComparer.EvaluateHashCode(this);
            }
            return this.m_hashCode;
        }

        public string GetText()
        {
            string text = string.Empty;
            // Leading empty parts are dropped, later ones kept as empty; each part keeps its own
            // quote style, unlike ToString which brackets every part. The column is excluded.
            for (int i = 0; i < ColumnNameIndex; i++)
            {
                if (!string.IsNullOrEmpty(this.m_names[i]) || !string.IsNullOrEmpty(text))
                {
                    if (!string.IsNullOrEmpty(text))
                    {
                        text = text + ".";
                    }
                    text = text + QuoteString(this.m_names[i], this.m_quoteTypes[i]);
                }
            }
            return text;
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < ColumnNameIndex; i++)
            {
                if (string.IsNullOrEmpty(this.m_names[i]) && (builder.Length <= 0))
                {
                    continue;
                }
                if (builder.Length > 0)
                {
                    builder.Append(".");
                }
                // Always brackets, so an unquoted t prints as [t].
                builder.Append(QuoteString(this.m_names[i], QuoteType.SquareBracket));
            }
            return builder.ToString();
        }

        protected void CopyFrom(ObjectRef objRef)
        {
            if (objRef == null)
            {
                throw new ArgumentNullException("objRef");
            }
            // Initialize calls the virtual DropCache, so a subclass's cache is cleared too.
            this.Initialize();
            for (int i = 0; i < NamesCount; i++)
            {
                // Element-wise copies, so the arrays are not shared; m_dbInfo is the same
                // instance.
                this.m_names[i] = objRef.m_names[i];
                this.m_quoteTypes[i] = objRef.m_quoteTypes[i];
                this.m_parsedNames[i] = objRef.m_parsedNames[i];
            }
            this.m_parsedIndex = objRef.m_parsedIndex;
            this.m_dbInfo = objRef.m_dbInfo;
        }

        protected virtual void DropCache()
        {
            this.m_hashCode = 0;
        }

        internal virtual bool AllowColumn(ObjectRef column)
        {
            return this.IdComparer.AllowColumnName(this, column);
        }

        internal bool EqualsBySingleName(string singleName)
        {
            // True only for a reference written as one part (m_parsedIndex 3) whose object name
            // matches under the database's case rule; "dbo.t" never matches "t".
            if ((this.m_parsedIndex == ObjectNameIndex) && this.IdComparer.CompareString(this.ObjectName, singleName))
            {
                return true;
            }
            return false;
        }

        internal void ExpandNames()
        {
            if (this.m_dbInfo != null)
            {
                // Each empty part is filled from DatabaseInfo and marked SquareBracket; the setter
                // also strips quotes from the default and drops the hash. Written parts are
                // untouched.
                if (string.IsNullOrEmpty(this.InternalSchemaName))
                {
                    this.SchemaName = this.m_dbInfo.DefaultSchema;
                    this.SchemaQuoteType = QuoteType.SquareBracket;
                }
                if (string.IsNullOrEmpty(this.DatabaseName))
                {
                    this.DatabaseName = this.m_dbInfo.DatabaseName;
                    this.DatabaseQuoteType = QuoteType.SquareBracket;
                }
                if (string.IsNullOrEmpty(this.ServerName))
                {
                    this.ServerName = this.m_dbInfo.ServerName;
                    this.ServerQuoteType = QuoteType.SquareBracket;
                }
            }
        }

        internal void InitializeWithString(string identifier, DatabaseInfo dbInfo)
        {
            this.InitializeWithString(identifier);
            // dbInfo is attached after parsing; the hash is computed lazily, so it uses the new
            // comparer.
            this.m_dbInfo = dbInfo;
        }

        internal void InitializeWithString(string identifier)
        {
            this.Initialize();
            List<string> names = SplitNames(identifier);
            // Parts are right-aligned so the last is the object: one part gives 3, four parts 0.
            // Five parts give -1, clamped to 0, which puts the last part in the column slot.
            int index = 4 - names.Count;
            if (index == -1)
            {
                index = 0;
            }
            this.m_parsedIndex = index;
            for (int i = 0; i < names.Count; i++)
            {
                this.m_names[index] = names[i];
                // An empty part, as the middle of "d..t", is stored but not marked as written.
                this.m_parsedNames[index] = this.m_names[index].Length != 0;
                index++;
            }
            // Quotes are stripped only after placement, so SplitNames sees the original text.
            this.UnqouteNames();
        }

        internal static bool NeedQuoteString(string name)
        {
            // A name needs delimiters when its first character is not _, # or an ASCII letter, or
            // a later one is outside letters, digits, _, #, @ and $: "1abc" and "a-b" do, "#tmp"
            // and the empty string do not.
            if ((name.Length > 0) && !IsSqlNameValidFirstSymbol(name[0]))
            {
                return true;
            }
            for (int i = 1; i < name.Length; i++)
            {
                if (!IsSqlLetterOrDigit(name[i]))
                {
                    return true;
                }
            }
            return false;
        }

        internal static string QuoteString(string name, QuoteType quoteType)
        {
            // Null or empty comes back unchanged, so empty parts stay empty in joined text.
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }
            switch (quoteType)
            {
                case QuoteType.SquareBracket:
                    // The closing delimiter is doubled: a]b becomes [a]]b]. QuoteType.None leaves
                    // the name as is.
                    name = string.Format(CultureInfo.InvariantCulture, "[{0}]", name.Replace("]", "]]"));
                    break;

                case QuoteType.DoubleQuote:
                    name = string.Format(CultureInfo.InvariantCulture, "\"{0}\"", name.Replace("\"", "\"\""));
                    break;
            }
            return name;
        }

        internal string ToInternalString()
        {
            StringBuilder builder = new StringBuilder();
            // Same text as ObjectRef.ToString but not overridable, so Dependency's [*] schema
            // never reaches hashing.
            for (int i = 0; i < ColumnNameIndex; i++)
            {
                if (string.IsNullOrEmpty(this.m_names[i]) && (builder.Length <= 0))
                {
                    continue;
                }
                if (builder.Length > 0)
                {
                    builder.Append(".");
                }
                builder.Append(QuoteString(this.m_names[i], QuoteType.SquareBracket));
            }
            return builder.ToString();
        }

        internal static QuoteType UnqouteString(ref string s)
        {
            int length = s.Length;
            QuoteType quoteType = QuoteType.None;
            // Only a matching outer pair is stripped and its doubled closers undone: "[a]]b]"
            // gives a]b, while "[ab" or a single character is left as is with None.
            if (length >= 2)
            {
                if ((s[0] == '"') && (s[length - 1] == '"'))
                {
                    quoteType = QuoteType.DoubleQuote;
                    s = s.Remove(length - 1, 1).Remove(0, 1);
                    s = s.Replace("\"\"", "\"");
                }
                else if ((s[0] == '[') && (s[length - 1] == ']'))
                {
                    quoteType = QuoteType.SquareBracket;
                    s = s.Remove(length - 1, 1).Remove(0, 1);
                    s = s.Replace("]]", "]");
                }
            }
            return quoteType;
        }

        private void Initialize()
        {
            for (int i = 0; i < NamesCount; i++)
            {
                this.m_names[i] = string.Empty;
                this.m_quoteTypes[i] = QuoteType.None;
                this.m_parsedNames[i] = false;
            }
            this.DropCache();
        }

        private static bool IsSqlLetterOrDigit(char character)
        {
            return ((((char.IsLetterOrDigit(character) || (character == '_')) || (character == '#')) || (character == '@')) || (character == '$'));
        }

        private static bool IsSqlNameValidFirstSymbol(char character)
        {
            // ASCII letters only, unlike IsSqlLetterOrDigit, which accepts any Unicode letter or
            // digit.
            if (((character != '_') && (character != '#')) && ((character < 'a') || (character > 'z')))
            {
                return ((character >= 'A') && (character <= 'Z'));
            }
            return true;
        }

        private static int NumSeparateSymbolBegin(string s)
        {
            // Returns an index into NumSeparateSymbolEnd's closer list: 0 for '[', whose closer is
            // ']', 1 for '"', -1 when unquoted.
            if ((s.Length > 0) && (s[0] == '['))
            {
                return 0;
            }
            if ((s.Length > 0) && (s[0] == '"'))
            {
                return 1;
            }
            return -1;
        }

        private static int NumSeparateSymbolEnd(string s, int numSeparator)
        {
            char[] separators = new char[] { ']', '"' };
            for (int i = 0; i < separators.Length; i++)
            {
                int count = 0;
                int index = s.Length - 1;
                // An odd trailing run of closers ends with an unescaped closer; an even run is
                // escaped pairs. For '"', a part made only of quotes includes its own opener, so
                // one is taken off: a lone quote gives -1 (still open), two quotes give 1 (a
                // closed empty name).
                while ((index >= 0) && (s[index] == separators[i]))
                {
                    count++;
                    index--;
                }
                if (((index < 0) && (numSeparator == i)) && (s.Length > 0))
                {
                    count--;
                }
                if ((count % 2) == 1)
                {
                    return i;
                }
            }
            return -1;
        }

        private static List<string> SplitNames(string id)
        {
            List<string> names = new List<string>(5);
            // Splitting on every dot breaks quoted names, so [a.b].c becomes "[a", "b]", "c"; the
            // loop glues pieces back, giving "[a.b]" and "c".
            string[] parts = id.Split(new char[] { '.' });
            bool inQuotedName = false;
            string current = string.Empty;
            int openSeparator = -1;
            foreach (string part in parts)
            {
                if (inQuotedName)
                {
                    // Restores the dot that Split consumed between the pieces.
                    current = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", current, part);
                    // Only the opener's own closer ends the name, so a " inside [ ... does not
                    // close it. A quoted name never closed is added after the loop.
                    if ((openSeparator >= 0) && (openSeparator == NumSeparateSymbolEnd(part, -1)))
                    {
                        names.Add(current);
                        inQuotedName = false;
                        current = string.Empty;
                        openSeparator = -1;
                    }
                    continue;
                }
                int beginSeparator = NumSeparateSymbolBegin(part);
                int endSeparator = NumSeparateSymbolEnd(part, beginSeparator);
                // A part that opens a quote without closing it starts a multi-piece name; a part
                // like "a"" is still open, its two trailing quotes being an escaped pair.
                if ((beginSeparator >= 0) && (beginSeparator != endSeparator))
                {
                    inQuotedName = true;
                    openSeparator = beginSeparator;
                    current = part;
                    continue;
                }
                if ((beginSeparator >= 0) && (beginSeparator == endSeparator))
                {
                    names.Add(part);
                    continue;
                }
                names.Add(part);
            }
            if (inQuotedName)
            {
                names.Add(current);
            }
            return names;
        }

        private void UnqouteNames()
        {
            for (int i = 0; i < NamesCount; i++)
            {
                // Sets every slot's quote style from its own text, the column slot included.
                this.m_quoteTypes[i] = UnqouteString(ref this.m_names[i]);
            }
        }
    }
}
