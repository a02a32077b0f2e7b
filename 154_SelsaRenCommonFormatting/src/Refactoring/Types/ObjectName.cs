/*
 * Holds a SQL multi-part object name as up to five parts: m_serverNameWithColumn, server,
 * database, schema and name, each with its own quote style. The string constructor splits the
 * identifier on dots but keeps dots that sit inside [..] or ".." quoting. It fills the parts from
 * the right, so the last piece is always the name, then strips the quotes and records each part's
 * style. GetText rebuilds the name with the stored styles, while ToString brackets every part.
 * MoveLeft and MoveRight shift every part one level, and they, like the Name and SchemaName
 * setters, clear the hash cached by GetHashCode(MetadataHelper).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Scripting;
using static SelsaRen.Common.Formatting.Refactoring.Helpers.StringHelper;

namespace SelsaRen.Common.Formatting.Refactoring.Types
{
	public class ObjectName
	{
		private string m_databaseName;
		/// <summary>
		/// Cache for GetHashCode(MetadataHelper); 0 means not yet computed, so a hash that
		/// evaluates to 0 is recomputed on each call.
		/// </summary>
		private int m_hashCode;
		protected string m_name;
		protected string m_schemaName;
		private string m_serverName;
		private string m_serverNameWithColumn;
		/// <summary>
		/// Number of dot-separated pieces in the parsed identifier minus one, e.g. 1 for "dbo.t";
		/// it stays 0 for the parameterless constructor and for clones.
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

		internal string DatabaseName
		{
			get => m_databaseName;
			set => m_databaseName = value;
		}

		/// <summary>
		/// m_serverNameWithColumn is not checked, so a name with only that leftmost part set still
		/// counts as having only a name.
		/// </summary>
		internal bool HasOnlyName => string.IsNullOrEmpty(m_schemaName) && string.IsNullOrEmpty(m_databaseName) && string.IsNullOrEmpty(m_serverName);

		internal string Name
		{
			get => m_name;
			// Name and SchemaName are the inputs to the cached hash, so their setters clear the
			// cache.
			set
			{
				m_name = value;
				ResetHash();
			}
		}

		internal StringHelper.QuoteType QuoteDatabase { get; set; }

		internal StringHelper.QuoteType QuoteName { get; set; }

		internal StringHelper.QuoteType QuoteSchema { get; set; }

		internal StringHelper.QuoteType QuoteServer { get; set; }

		internal StringHelper.QuoteType QuoteServerNameWithColumn { get; set; }

		internal string SchemaName
		{
			get => m_schemaName;
			set
			{
				m_schemaName = value;
				ResetHash();
			}
		}

		internal string ServerName
		{
			get => m_serverName;
			set => m_serverName = value;
		}

		internal string ServerNameWithColumn
		{
			get => m_serverNameWithColumn;
			set => m_serverNameWithColumn = value;
		}

		internal int Typed => m_typed;

		public ObjectName Clone()
		{
			// Builds the copy through the parameterless constructor, so the copy starts with an
			// empty hash cache and Typed at 0; parts and quote styles are copied.
			return new ObjectName
			       {
				       m_name = m_name,
				       m_schemaName = m_schemaName,
				       m_databaseName = m_databaseName,
				       m_serverName = m_serverName,
				       m_serverNameWithColumn = m_serverNameWithColumn,
				       QuoteName = QuoteName,
				       QuoteSchema = QuoteSchema,
				       QuoteDatabase = QuoteDatabase,
				       QuoteServer = QuoteServer,
				       QuoteServerNameWithColumn = QuoteServerNameWithColumn
			       };
		}

		public bool Equals(ObjectName obj, MetadataHelper source)
		{
			// Compares the name, schema, database and server parts with the helper's string rule;
			// m_serverNameWithColumn and the quote styles are not compared.
			return source.EqualsString(Name, obj.Name) && source.EqualsString(SchemaName, obj.SchemaName)
			    && source.EqualsString(DatabaseName, obj.DatabaseName) && source.EqualsString(ServerName, obj.ServerName);
		}

		public override int GetHashCode()
		{
			// Combines only schema and name, so names that differ only in database or server get
			// the same value.
			return m_schemaName.GetHashCode() ^ m_name.GetHashCode();
		}

		public string GetText()
		{
			// Each non-empty part is written with its own stored quote style and followed by a
			// dot; empty parts are skipped entirely, so database "x", empty schema and name "t"
			// give "x.t" with no gap.
			var ret = new StringBuilder(64);
			if (!string.IsNullOrEmpty(m_serverNameWithColumn))
			{
				ret.Append(QuoteString(m_serverNameWithColumn, QuoteServerNameWithColumn));
				ret.Append(".");
			}

			if (!string.IsNullOrEmpty(m_serverName))
			{
				ret.Append(QuoteString(m_serverName, QuoteServer));
				ret.Append(".");
			}

			if (!string.IsNullOrEmpty(m_databaseName))
			{
				ret.Append(QuoteString(m_databaseName, QuoteDatabase));
				ret.Append(".");
			}

			if (!string.IsNullOrEmpty(m_schemaName))
			{
				ret.Append(QuoteString(m_schemaName, QuoteSchema));
				ret.Append(".");
			}

			if (!string.IsNullOrEmpty(m_name))
				ret.Append(QuoteString(m_name, QuoteName));

			return ret.ToString();
		}

		public override string ToString()
		{
			// Same layout as GetText, but every part is bracketed whatever its stored style.
			var ret = new StringBuilder(64);
			if (!string.IsNullOrEmpty(m_serverNameWithColumn))
			{
				ret.Append(QuoteString(m_serverNameWithColumn, QuoteType.SquareBracket));
				ret.Append(".");
			}

			if (!string.IsNullOrEmpty(m_serverName))
			{
				ret.Append(QuoteString(m_serverName, QuoteType.SquareBracket));
				ret.Append(".");
			}

			if (!string.IsNullOrEmpty(m_databaseName))
			{
				ret.Append(QuoteString(m_databaseName, QuoteType.SquareBracket));
				ret.Append(".");
			}

			if (!string.IsNullOrEmpty(m_schemaName))
			{
				ret.Append(QuoteString(m_schemaName, QuoteType.SquareBracket));
				ret.Append(".");
			}

			if (!string.IsNullOrEmpty(m_name))
				ret.Append(QuoteString(m_name, QuoteType.SquareBracket));

			return ret.ToString();
		}

		internal bool EqualsInSelect(ObjectName other, MetadataHelper helper)
		{
			if (other == null)
				return false;

			// Server parts are left out of this comparison, so "s1.db.dbo.t" and "db.dbo.t" count
			// as equal.
			if (helper.EqualsString(m_databaseName, other.DatabaseName) && helper.EqualsString(m_schemaName, other.SchemaName)
			    && helper.EqualsString(m_name, other.Name))
				return true;

			return false;
		}

		internal int GetHashCode(MetadataHelper metadataHelper)
		{
			// Computed through the helper only on first use and kept until ResetHash sets the
			// cache back to 0.
			if (m_hashCode == 0)
				m_hashCode = metadataHelper.EvaluateHashCode(this);
			return m_hashCode;
		}

		internal static ObjectName GetObjectName(ISqlObject sqlObject)
		{
			var ret = new ObjectName {Name = sqlObject.Name};

			// Schema-scoped objects supply SchemaName, objects that are not ISql2005Object supply
			// Owner, and any other ISql2005Object leaves the schema empty.
			if (sqlObject is ISql2005SchemaScopedObject sql2005Obj)
				ret.SchemaName = sql2005Obj.SchemaName;
			else if (!(sqlObject is ISql2005Object))
				ret.SchemaName = sqlObject.Owner;

			return ret;
		}

		internal static ObjectName GetObjectName(Token nameToken)
		{
            // The token text is read without comments and parsed like any identifier string; a
            // null token gives null.
            if (nameToken != null)
                return new ObjectName(ParsedTreeHelper.GetTextWithoutComment(nameToken));
            else
                return null;
		}

		internal void MoveLeft()
		{
			// Every part moves one level left and the name becomes empty, e.g. schema "dbo" and
			// name "t" become database "dbo" and schema "t"; the old m_serverNameWithColumn value
			// is dropped.
			m_serverNameWithColumn = m_serverName;
			m_serverName = m_databaseName;
			m_databaseName = m_schemaName;
			m_schemaName = m_name;
			m_name = string.Empty;

			QuoteServerNameWithColumn = QuoteServer;
			QuoteServer = QuoteDatabase;
			QuoteDatabase = QuoteSchema;
			QuoteSchema = QuoteName;
			QuoteName = QuoteType.None;

			ResetHash();
		}

		internal void MoveRight()
		{
			// Reverse of MoveLeft: every part moves one level right, the old name is dropped and
			// m_serverNameWithColumn becomes empty.
			m_name = m_schemaName;
			m_schemaName = m_databaseName;
			m_databaseName = m_serverName;
			m_serverName = m_serverNameWithColumn;
			m_serverNameWithColumn = string.Empty;

			QuoteName = QuoteSchema;
			QuoteSchema = QuoteDatabase;
			QuoteDatabase = QuoteServer;
			QuoteServer = QuoteServerNameWithColumn;
			QuoteServerNameWithColumn = QuoteType.None;

			ResetHash();
		}

		internal void ResetHash()
		{
			m_hashCode = 0;
		}

		internal void SetNeedQuote()
		{
			// Brackets are added only to non-empty parts that have no quote style yet and that
			// NeedQuoteSqlName flags; an existing style is never changed.
			if (!string.IsNullOrEmpty(m_serverNameWithColumn) && QuoteServerNameWithColumn == QuoteType.None &&
			    NeedQuoteSqlName(m_serverNameWithColumn))
				QuoteServerNameWithColumn = QuoteType.SquareBracket;

			if (!string.IsNullOrEmpty(m_name) && QuoteName == QuoteType.None && NeedQuoteSqlName(m_name))
				QuoteName = QuoteType.SquareBracket;
			if (!string.IsNullOrEmpty(m_schemaName) && QuoteSchema == QuoteType.None && NeedQuoteSqlName(m_schemaName))
				QuoteSchema = QuoteType.SquareBracket;
			if (!string.IsNullOrEmpty(m_databaseName) && QuoteDatabase == QuoteType.None && NeedQuoteSqlName(m_databaseName))
				QuoteDatabase = QuoteType.SquareBracket;

			if (!string.IsNullOrEmpty(m_serverName) && QuoteServer == QuoteType.None && NeedQuoteSqlName(m_serverName))
				QuoteServer = QuoteType.SquareBracket;
		}

		internal void Unqoute()
		{
			// Only the styles are cleared; the part texts keep whatever characters they hold.
			QuoteServerNameWithColumn = QuoteType.None;
			QuoteName = QuoteType.None;
			QuoteSchema = QuoteType.None;
			QuoteDatabase = QuoteType.None;
			QuoteServer = QuoteType.None;
		}

		internal static StringHelper.QuoteType UnqouteString(ref string s)
		{
			// Strings shorter than two characters cannot hold a matching quote pair, so they are
			// left as they are.
			int length = s.Length;
			if (length < 2)
				return StringHelper.QuoteType.None;

			if (s[0] == '"' && s[length - 1] == '"')
			{
				// Strips the outer quotes and turns each doubled quote back into one, e.g. "a""b"
				// becomes a"b.
				s = s.Remove(length - 1, 1).Remove(0, 1);
				s = s.Replace("\"\"", "\"");
				return QuoteType.DoubleQuote;
			}

			if (s[0] == '[' && s[length - 1] == ']')
			{
				// Same for brackets, e.g. [a]]b] becomes a]b.
				s = s.Remove(length - 1, 1).Remove(0, 1);
				s = s.Replace("]]", "]");
				return QuoteType.SquareBracket;
			}

			return QuoteType.None;
		}

		private void Initialize()
		{
			// Parts start empty rather than null, so the string checks and GetHashCode can read
			// them straight away.
			m_name = string.Empty;
			m_schemaName = string.Empty;
			m_databaseName = string.Empty;
			m_serverName = string.Empty;
			m_serverNameWithColumn = string.Empty;
			m_typed = 0;

			ResetHash();
		}

		private void InitializeWithString(string identifier)
		{
			// Parsing example: "[a.b].c" splits into "[a.b]" and "c". Then Typed is 1, the name is
			// "c" and the schema is "[a.b]", which UnqouteNames turns into a.b with a
			// SquareBracket style.
			var split = SplitNames(identifier);
			m_typed = split.Count - 1;
			int count = 0;
			// count walks from the rightmost piece outward; pieces after the fifth from the right
			// fall through the switch and are not stored.
			for (int i = split.Count - 1; i >= 0; count++, i--)
			{
				switch (count)
				{
					case 0:
						m_name = split[i];
						break;
					case 1:
						m_schemaName = split[i];
						break;
					case 2:
						m_databaseName = split[i];
						break;
					case 3:
						m_serverName = split[i];
						break;
					case 4:
						m_serverNameWithColumn = split[i];
						break;
				}
			}

			UnqouteNames();
			ResetHash();
		}

		/// <summary>
		/// Returns an index into the quotes array of NumSeparateSymbolEnd: 0 for an opening '[', 1
		/// for an opening '"', and -1 for anything else.
		/// </summary>
		private static int NumSeparateSymbolBegin(string s)
		{
			if (s.Length > 0)
			{
				if (s[0] == '[')
					return 0;
				if (s[0] == '"')
					return 1;
			}

			return -1;
		}

		/// <summary>
		/// Returns the index of the first quote character that ends s with an odd-length run, or
		/// -1. Doubled quotes are escapes, so only an odd run closes the name: "b]" gives 0, while
		/// "b]]" gives -1.
		/// </summary>
		private static int NumSeparateSymbolEnd(string s, int numSeparator)
		{
			char[] quotes = {']', '"'};
			for (int indexQuote = 0; indexQuote < quotes.Length; indexQuote++)
			{
				int counter = 0;
				int i = s.Length - 1;
				for (; i >= 0 && s[i] == quotes[indexQuote]; i--)
					counter++;

				// When the whole string is a run of the opening quote, the first character is the
				// opener, not a closer, so it is not counted; a lone '"' then gives 0 and does not
				// close itself.
				if (i < 0 && numSeparator == indexQuote && s.Length > 0)
					counter--;

				if (counter % 2 == 1)
					return indexQuote;
			}

			return -1;
		}

		private static List<string> SplitNames(string id)
		{
			const char SEP = '.';
			var result = new List<string>(5);
			// A plain split on dots breaks quoted names apart, e.g. "[a.b]" becomes "[a" and "b]";
			// the loop below joins such pieces again.
			var sp = id.Split(SEP);
			bool namesplit = false;
			string nametmp = string.Empty;
			int numsp = -1;
			foreach (string s in sp)
			{
				// While inside a quoted name, each piece is joined back with a dot until a piece
				// ends with an odd run of the same quote type that opened it.
				if (namesplit)
				{
					nametmp = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", nametmp, SEP, s);

					if (numsp >= 0 && numsp == NumSeparateSymbolEnd(s, -1))
					{
						result.Add(nametmp);
						namesplit = false;
						nametmp = string.Empty;
						numsp = -1;
					}
				}
				else
				{
					int begin = NumSeparateSymbolBegin(s);
					int end = NumSeparateSymbolEnd(s, begin);
					// A piece that opens a quote and does not close it with the same quote type
					// starts a joined name; pieces that close themselves or are unquoted are added
					// whole.
					if (begin >= 0 && begin != end)
					{
						namesplit = true;
						numsp = begin;
						nametmp = s;
					}
					else if (begin >= 0 && begin == end)
					{
						result.Add(s);
					}
					else
					{
						result.Add(s);
					}
				}
			}

			// A quoted name that never closes is still added, with its dots restored.
			if (namesplit)
			{
				result.Add(nametmp);
			}

			return result;
		}

		private void UnqouteNames()
		{
			// Each part loses its outer quotes here, and the style found becomes that part's quote
			// setting.
			QuoteName = UnqouteString(ref m_name);
			QuoteSchema = UnqouteString(ref m_schemaName);
			QuoteDatabase = UnqouteString(ref m_databaseName);
			QuoteServer = UnqouteString(ref m_serverName);
			QuoteServerNameWithColumn = UnqouteString(ref m_serverNameWithColumn);
		}
	}
}
