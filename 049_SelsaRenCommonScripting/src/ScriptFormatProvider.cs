/*
 * Formats the text of generated SQL Server scripts: summary comments and Print statements, script
 * headers, GO delimiters, transaction error-handling blocks, quoted and owner-qualified names,
 * type declarations with length and scale, and literal values. The output depends on the
 * IScriptingOptions held in Options, which callers can replace, and on CurrentUser when owner
 * names are filtered. Summary text comes from two static tables keyed by ScriptActionType and
 * filled on first use. ProcessSummary formats that text, records it in Summaries when a collection
 * is set, and wraps it as a comment plus a Print statement. Parsing, normalizing, comparing,
 * qualifying and encryption are handed to event handlers, and each has a pass-through fallback
 * when no handler is attached.
 */
using System;
using System.Collections;
using System.Data.SqlTypes;
using System.IO;
using System.Text;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.Scripting.Properties;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// ScriptFormatProvider is implementation of interface IScriptFormatProvider.
	/// </summary>
	public class ScriptFormatProvider : IScriptFormatProvider
	{
		#region Constants
		public const string COMMENT_LINE = "=======================================================";
		public const string COMMENT_SYNC_SCRIPT_FOR = "Synchronization Script for {0}: {1}";
		/// <summary>
		/// GO is wrapped in CR LF on both sides so it always stands on a line of its own, whatever
		/// text came before it. Go returns this string.
		/// </summary>
		public const string SIMPLE_DELIMITER = "\r\nGO\r\n";
		/// <summary>
		/// Opens a transaction in its own batch. ERRHNDL_FOOTER commits it and runs SET NOEXEC OFF,
		/// which turns execution back on after an error block has switched it off.
		/// </summary>
		public const string ERRHNDL_HEADER = "\r\nBEGIN TRAN\r\nGO\r\n";
		public const string ERRHNDL_FOOTER = "COMMIT\r\nGO\r\nSET NOEXEC OFF\r\nGO\r\n";
		/// <summary>
		/// Drops the #error_status temp table if it is left over, then creates it again, so the
		/// raise constants below can insert a row and ERROR_HANDLING_CHECK can test whether any row
		/// exists.
		/// </summary>
		public const string ERROR_HANDLING_BEGIN = "\r\nIF EXISTS(SELECT * FROM tempdb..sysobjects WHERE id=OBJECT_ID('tempdb..#error_status'))\r\n\tDROP TABLE #error_status\r\nGO\r\nCREATE TABLE #error_status (has_error int)\r\nGO\r\n";
		public const string ERROR_HANDLING_RAISE = "INSERT INTO #error_status (has_error) VALUES (1)\r\n";
		public const string ERROR_HANDLING_RAISE_SINGLE_LINE = "INSERT INTO #error_status (has_error) VALUES (1)";
		public const string ERROR_HANDLING_CHECK = "IF EXISTS(SELECT * FROM #error_status)\r\n";
		public const string ERROR_HANDLING_ENG = "DROP TABLE #error_status\r\n";
		/// <summary>
		/// Runs after each batch. If the batch failed, or no transaction is open any more, it rolls
		/// back any open transaction, inserts an error row into #error_status and sets NOEXEC ON so
		/// that later batches are compiled but not run. The WITHOUT_COMMENT forms leave out the
		/// insert, and the SINGLE_LINE forms put the whole IF on one line.
		/// </summary>
		public const string ERRHNDL_BLOCK_WITH_RAISE =
			"IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN\r\n" +
			"\tIF @@TRANCOUNT>0\r\n" +
			"\t\tROLLBACK\r\n" +
			"\tINSERT INTO #error_status (has_error) VALUES (1)\r\n" +
			"\tSET NOEXEC ON\r\n" +
			"END\r\n" +
			"GO\r\n";
		public const string ERRHNDL_BLOCK_WITHOUT_COMMENT =
			"IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN\r\n" +
			"\tIF @@TRANCOUNT>0\r\n" +
			"\t\tROLLBACK\r\n" +
			"\t\r\n" +
			"\tSET NOEXEC ON\r\n" +
			"END\r\n" +
			"GO\r\n";
		public const string ERRHNDL_BLOCK_WITH_RAISE_SINGLE_LINE =
			"IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN IF @@TRANCOUNT>0 ROLLBACK INSERT INTO #error_status (has_error) VALUES (1) SET NOEXEC ON END\r\n" +
			"GO\r\n";
		public const string ERRHNDL_BLOCK_WITHOUT_COMMENT_SINGLE_LINE =
			"IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN IF @@TRANCOUNT>0 ROLLBACK SET NOEXEC ON END\r\n" +
			"GO\r\n";
		/// <summary>
		/// Lower-case type names matched by TypeHasLength and TypeHasScale. The switch compares
		/// them case-sensitively, so a name such as "DECIMAL" matches none of them.
		/// </summary>
		private const string DECIMAL = "decimal";
		private const string NUMERIC = "numeric";
		private const string VARCHAR = "varchar";
		private const string CHAR = "char";
		private const string NVARCHAR = "nvarchar";
		private const string NCHAR = "nchar";
		private const string BINARY = "binary";
		private const string VARBINARY = "varbinary";
		private const string DATE = "date";
		private const string TIME = "time";
		private const string DATETIME2 = "datetime2";
		private const string SMALLDATETIME = "smalldatetime";
		private const string DATETIMEOFFSET = "datetimeoffset";
		#endregion //Constants		
		#region Fields
		/// <summary>
		/// Lookup table from a byte value to its two-digit upper-case hex text. It stays null until
		/// InitializeHexBytes first fills it.
		/// </summary>
		private static string[] s_hexBytes = null;
		/// <summary>
		/// Holds every formatting switch the methods read. The Options setter swaps in a whole new
		/// instance.
		/// </summary>
		private IScriptingOptions options = new ScriptingOptions();
		/// <summary>
		/// Stays null until a collection is set. While it is null, the summary methods still return
		/// text but record nothing.
		/// </summary>
		private ISummaryCollection summaries = null;
		/// <summary>
		/// Shared by all instances. The TopObjectsComments and SubObjectsComments properties fill
		/// these tables on first access.
		/// </summary>
		private static readonly Hashtable s_topObjectsComments = new Hashtable();
		private static readonly Hashtable s_subObjectsComments = new Hashtable();
		/// <summary>
		/// Compared with an owner name in BuildQualifiedName when owners are excluded if they
		/// differ from the connected user.
		/// </summary>
		private string currentUser = string.Empty;
		#endregion //Fields
		#region Public methods
		/// <summary>
		/// Gets a summary for an object based on the object and the action performed on it.
		/// </summary>
		/// <param name="action">The action performed on the object.</param>
		/// <param name="obj">The object the summary is for.</param>
		/// <returns>The generated summary.</returns>
		public string GetSummaryForObject(ScriptActionType action, ISqlObject obj)
		{
			// The resource text for the action is used as a composite format, with the object
			// class name as {0} and the object name as {1}. If the action has no entry, the lookup
			// gives null and string.Format throws ArgumentNullException.
			return string.Format(CultureInfo.InvariantCulture,
				 (string)TopObjectsComments[action],
				 obj.ObjectClassName,
				 obj.Name);
		}
		/// <summary>
		/// Builds a marker line naming the object, or returns an empty string. It returns text only
		/// when AddOwnerCommentForParser is on and the object has a name form it can build.
		/// </summary>
		public string GetCommentForParser(ISqlObject obj)
		{
			if (Options.AddOwnerCommentForParser)
			{
				// For schema-scoped objects the marker holds three parts: schema, owning principal
				// and name. An empty schema or principal leaves its slot blank, so the text can
				// start with a dot or hold two dots in a row.
				ISql2005SchemaScopedObject owner = obj as ISql2005SchemaScopedObject;
				if (owner != null)
				{
					string objName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}",
						(string.IsNullOrEmpty(owner.SchemaName) ? string.Empty : SquareQuoted(owner.SchemaName)),
						(string.IsNullOrEmpty(owner.OwningPrincipalName) ? string.Empty : SquareQuoted(owner.OwningPrincipalName)),
							SquareQuoted(owner.Name));
					objName = objName.Replace("/*", "$]*").Replace("*/", "*]$");
					if (Options.UseMultilineOwnerCommentForParser)
					{
						return string.Format(CultureInfo.InvariantCulture,
							"/*@@objectName:{0}*/{1}",
							objName, Cr);
					}
					else
					{
						return string.Format(CultureInfo.InvariantCulture,
						"--@@objectName:{0}{1}",
						objName, Cr);
					}
				}
				else
				{
					// Schemas, server-scoped objects and database principals get no marker. Other
					// objects get owner.name only when Owner is not empty, and fall through to an
					// empty result otherwise.
					if (obj is Sql2005Schema || obj is ISql2005ServerScopedObject || obj is ISql2005DatabasePrincipal)
					{
						return string.Empty;
					}
					else if (!string.IsNullOrEmpty(obj.Owner))
					{
						if (Options.UseMultilineOwnerCommentForParser)
						{
							return string.Format(CultureInfo.InvariantCulture,
								"/*@@objectName:{0}.{1}*/{2}",
								SquareQuoted(obj.Owner),
								SquareQuoted(obj.Name),
								 Cr);
						}
						else
						{
							return string.Format(CultureInfo.InvariantCulture,
							"--@@objectName:{0}.{1}{2}",
							SquareQuoted(obj.Owner),
							SquareQuoted(obj.Name),
							 Cr);
						}
					}
				}
			}
			return string.Empty;
		}
		/// <summary>
		/// Writes the same text that the string overload returns. Nothing is written if that text
		/// is empty.
		/// </summary>
		public void GetCommentForParser(StreamWriter script, ISqlObject obj)
		{
			script.Write(GetCommentForParser(obj));
		}
		/// <summary>
		/// A non-empty parser marker replaces the summary completely. In that case nothing is added
		/// to Summaries and no comment or Print is produced.
		/// </summary>
		public string ProcessSummary(ScriptActionType action, ISqlObject obj)
		{
			string summary = GetCommentForParser(obj);
			if (summary.Length > 0)
			{
				return summary;
			}

			summary = GetSummaryForObject(action, obj);

			if (null != Summaries)
			{
				Summaries.Add(summary, action, obj as SqlObject);
			}

			string comment = GetComment(summary);
			string print = GetPrint(summary);

			if (!string.IsNullOrEmpty(comment) || !string.IsNullOrEmpty(print))
			{
				// Trailing CR and LF characters are trimmed from the joined text, then it ends
				// with a bare CR LF if there is no Print, or with the GO delimiter if there is
				// one. Example: "-- s\r\n" plus "Print ...\r\n" becomes "-- s\r\nPrint
				// ...\r\nGO\r\n".
				string pre = string.Format(CultureInfo.InvariantCulture, "{0}{1}", comment, print);

				return string.Format(CultureInfo.InvariantCulture, "{0}{1}", 
					pre.TrimEnd("\r\n".ToCharArray()), string.IsNullOrEmpty(print) ? Cr : Go);
			}

			// Reached when both comments and Print statements are switched off in Options.
			return string.Empty;
		}
		public string GetPrintAndComment(ScriptActionType action, ISqlObject obj)
		{
			return GetPrintAndComment(GetSummaryForObject(action, obj));
		}
		/// <summary>
		/// Works like the top-object version, but uses the sub-object table and passes the parent
		/// name as a third format argument {2}.
		/// </summary>
		public string GetSummaryForObject(ScriptActionType action, ISqlSubObject obj)
		{
			StringBuilder finalMessage = new StringBuilder();
			finalMessage.AppendFormat(CultureInfo.InvariantCulture,
				(string)SubObjectsComments[action],
				obj.ObjectClassName,
				obj.Name,
				obj.ParentName);

			return finalMessage.ToString();
		}
		/// <summary>
		/// Same steps as the ISqlObject overload, except that no parser marker is checked first, so
		/// a summary is always built and recorded.
		/// </summary>
		public string ProcessSummary(ScriptActionType action, ISqlSubObject obj)
		{
			string summary = GetSummaryForObject(action, obj);

			if (null != Summaries)
			{
				Summaries.Add(summary, action, obj as SqlSubObject);
			}

			string comment = GetComment(summary);
			string print = GetPrint(summary);

			if (!string.IsNullOrEmpty(comment) || !string.IsNullOrEmpty(print))
			{
				string pre = string.Format(CultureInfo.InvariantCulture, "{0}{1}", comment, print);

				return string.Format(CultureInfo.InvariantCulture, "{0}{1}",
					pre.TrimEnd("\r\n".ToCharArray()), string.IsNullOrEmpty(print) ? Cr : Go);
			}

			return string.Empty;
		}
		public string GetPrintAndComment(ScriptActionType action, ISqlSubObject obj)
		{
			return GetPrintAndComment(GetSummaryForObject(action, obj));
		}
		public string GetComment(string text)
		{
			if (this.Options.SuppressComments)
			{
				return string.Empty;
			}
			else
			{
				// CR LF pairs are removed from the text, so the comment stays on a single "--"
				// line.
				return string.Format(CultureInfo.InvariantCulture, "-- {0}\r\n", text.Replace("\r\n", string.Empty));
			}
		}
		public string GetPrint(string text)
		{
			if (this.Options.SuppressPrintStatements)
			{
				return string.Empty;
			}
			else
			{
				// The text goes through SqlQuoted before being placed after the Print keyword.
				return string.Format(CultureInfo.InvariantCulture, "Print {0}\r\n", SqlQuoted(text));
			}
		}
		public string GetScriptHeaderForObject(ISqlObject obj)
		{
			if (this.Options.SuppressScriptHeader)
			{
				return string.Empty;
			}
			else
			{
				// Builds a three-line comment banner: a ruler line, the sync-script line and
				// another ruler line. Each comes from GetComment, so SuppressComments removes the
				// banner while still keeping the Print.
				string text = string.Format(CultureInfo.InvariantCulture, COMMENT_SYNC_SCRIPT_FOR, obj.ObjectClassName, obj.Name);

				StringBuilder result = new StringBuilder();
				result.Append(GetComment(COMMENT_LINE));
				result.Append(GetComment(text));
				result.Append(GetComment(COMMENT_LINE));
				// Apostrophes are doubled before the text is handed to GetPrint.
				result.Append(GetPrint(text.Replace("'", "''")));
				// GO is appended only if a comment or a Print was actually written. With both
				// switched off, the header is empty.
				if (result.Length > 0)
				{
					result.Append(Go);
				}
				return result.ToString();
			}
		}
		public string GetPrintAndComment(string text)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0}{1}", GetComment(text), GetPrint(text));
		}
		public string SqlQuoted(string name)
		{
			return Types.AddObjectHelper.SqlQuoted(name);
		}
		public string SquareQuoted(string name)
		{
			return Types.AddObjectHelper.SquareQuoted(name);
		}

		internal static bool TypeHasLength(string typeName)
		{
			// Square brackets are stripped first, so "[varchar]" is matched the same way as
			// "varchar".
			switch (typeName.Replace("[", string.Empty).Replace("]", string.Empty))
			{
				case DECIMAL:
				case NUMERIC:
				case VARCHAR:
				case CHAR:
				case NVARCHAR:
				case NCHAR:
				case BINARY:
				case VARBINARY:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Answers a different question than TypeHasLength. decimal and numeric appear in both
		/// lists, while the date and time types appear only here.
		/// </summary>
		internal static bool TypeHasScale(string typeName)
		{
			switch (typeName.Replace("[", string.Empty).Replace("]", string.Empty))
			{
				case DECIMAL:
				case NUMERIC:
				case DATE:
				case TIME:
				case DATETIME2:
				case SMALLDATETIME:
				case DATETIMEOFFSET:
					return true;
				default:
					return false;
			}
		}
		/// <summary>
		/// Quotes the type name and never forces a zero scale.
		/// </summary>
		public string BuildTypeStatement(string typeName, int precision, int scale)
		{
			return BuildTypeStatement(typeName, precision, scale, false, true);
		}
		public string BuildTypeStatement(string typeName, int precision, int scale, bool quoteTypeName)
		{
			return BuildTypeStatement(typeName, precision, scale, false, quoteTypeName);
		}
		/// <summary>
		/// Builds type statement.
		/// </summary>
		/// <returns>Quoted type plus type parameters</returns>
		/// <exception cref="ArgumentNullException"><c>typeName</c> is null.</exception>
		public string BuildTypeStatement(string typeName, int precision, int scale, bool assignZeroScale, bool quoteTypeName)
		{
			if (typeName == null)
			{
				throw new ArgumentNullException("typeName");
			}

			// The type tests below use the raw typeName, not the quoted result, so quoting does
			// not change which branch is taken.
			string result = quoteTypeName ? SquareQuoted(typeName) : typeName;

			// Length types with a positive precision get "(precision)". decimal and numeric also
			// get ", scale". Example: ("decimal", 18, 2) gives the type name followed by "(18,
			// 2)", and ("varchar", 50, 0) gives it followed by "(50)".
			if (TypeHasLength(typeName) && precision > 0)
			{
				result += "(" + precision;
				if (TypeHasScale(typeName))
				{
					result += ", " + scale;
				}
				result += ")";
			}
			else if (TypeHasScale(typeName))
			{
				if (scale > 0)
				{
					return string.Format(CultureInfo.InvariantCulture, "{0}({1})", result, scale);
				}

				// A zero scale is written out only when the caller asks for it and the lower-cased
				// name is known to Sql2008Type. Example: ("time", 0, 0, true, ...) gives the type
				// name followed by "(0)". Otherwise the bare type name is returned.
				if (scale == 0 & assignZeroScale &&
					Sql2008Type.IsSql2008Type(typeName.ToLower(CultureInfo.InvariantCulture)))
				{
					//Sql 2008 specific data types
					return string.Format(CultureInfo.InvariantCulture, "{0}({1})", result, scale);
				}
			}

			return result;
		}
		/// <summary>
		/// An empty or null owner always gives just the quoted name, whatever the options say.
		/// </summary>
		public string BuildQualifiedName(string owner, string name)
		{
			if (string.IsNullOrEmpty(owner))
			{
				return SquareQuoted(name);
			}

			// Owner filtering applies only when ManageOwners is on and the script type is Sync. In
			// every other case the name is qualified.
			if (Options.ManageOwners && Options.ScriptType == ObjectScriptType.Sync) //Synchronize scripting mode
			{
				switch (Options.IncludingOwnersType)
				{
					case IncludingOwners.ExcludeAlways:
						return SquareQuoted(name);
					case IncludingOwners.ExcludeIfDifferentFromConnected:
						// The != comparison is ordinal and case-sensitive. Example: owner "sales"
						// with CurrentUser "dbo" gives just the quoted name. A matching owner
						// breaks out of the switch and is qualified at the end.
						if (owner != CurrentUser)
						{
							return SquareQuoted(name);
						}
						break;
					case IncludingOwners.ExcludeIfDifferentFromDbo:
						if (owner != "dbo")
						{
							return SquareQuoted(name);
						}
						break;
					case IncludingOwners.Include:
						return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", SquareQuoted(owner), SquareQuoted(name));
				}
			}

			// Reached when filtering is off, when an Exclude case keeps the owner, or when
			// IncludingOwnersType holds a value not listed in the switch.
			return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", SquareQuoted(owner), SquareQuoted(name));

		}
		public string BuildQualifiedName(string name)
		{
			return BuildQualifiedName(string.Empty, name);
		}
		/// <summary>
		/// Compares two strings using the invariant culture.
		/// </summary>
		/// <param name="string1">A <see cref="System.String"/> to compare to <paramref name="string2"/>.</param>
		/// <param name="string2">A <see cref="System.String"/> to compare to <paramref name="string1"/>.</param>
		/// <param name="ignoreCase"><b>true</b> to ignore case; <b>false</b> to regard case.</param>
		/// <returns>A 32-bit signed integer indicating
		/// <list type="bullet">
		/// <term> Zero</term>
		/// <description>if the <paramref name="string1"/> parameter equals the <paramref name="string2"/>.</description>
		/// <term> A value less than zero</term>
		/// <description>if the value of the <paramref name="string1"/> parameter instance is less than the <paramref name="string2"/>.</description>
		/// <term> A value greater than zero </term>
		/// <description> if the value of the <paramref name="string1"/> parameter instance is greater than the <paramref name="string2"/>.</description>
		/// </list></returns>
		public int CompareStrings(string string1, string string2, bool ignoreCase)
		{
			// Uses the invariant culture in both branches, so the result does not depend on the
			// thread's current culture.
			if (ignoreCase)
			{
				return StringComparer.InvariantCultureIgnoreCase.Compare(string1, string2);
			}
			else
			{
				return StringComparer.InvariantCulture.Compare(string1, string2);
			}
		}
		/// <exception cref="ArgumentNullException"><c>name1</c> is null.</exception>
		/// <exception cref="ArgumentNullException"><c>name2</c> is null.</exception>
		public bool CaseOptedEqualNames(string name1, string name2)
		{
			if (name1 == null)
			{
				throw new ArgumentNullException("name1");
			}
			if (name2 == null)
			{
				throw new ArgumentNullException("name2");
			}

			// Names follow IgnoreCaseInNames, while the two body comparisons below follow
			// IgnoreCase. These are separate switches.
			if (options.IgnoreCaseInNames)
			{
				return StringComparer.InvariantCultureIgnoreCase.Equals(name1, name2);
			}
			else
			{
				return StringComparer.InvariantCulture.Equals(name1, name2);
			}
		}
		public bool CaseOptedEqualBodies(string body1, string body2)
		{
			if (body1 == null)
			{
				throw new ArgumentNullException("body1");
			}
			if (body2 == null)
			{
				throw new ArgumentNullException("body2");
			}

			if (options.IgnoreCase)
			{
				return StringComparer.InvariantCultureIgnoreCase.Equals(body1, body2);
			}
			else
			{
				return StringComparer.InvariantCulture.Equals(body1, body2);
			}
		}
		/// <exception cref="ArgumentNullException"><c>body1</c> is null.</exception>
		/// <exception cref="ArgumentNullException"><c>body2</c> is null.</exception>
		public bool CaseOptedEqualNormalizedBodies(string body1, string body2)
		{
			if (body1 == null)
			{
				throw new ArgumentNullException("body1");
			}
			if (body2 == null)
			{
				throw new ArgumentNullException("body2");
			}

			// An attached compare handler decides the whole result, including how case is treated.
			// Neither normalization nor the IgnoreCase option is applied in that case.
			if (null != onCompareExpressions)
			{
				return onCompareExpressions(body1, body2);
			}

			// Each body is passed through NormalizeExpression, which returns it unchanged when no
			// handler is attached. Its boolean results are not checked.
			string b1;
			NormalizeExpression(body1, out b1);
			string b2;
			NormalizeExpression(body2, out b2);

			if (options.IgnoreCase)
			{
				return StringComparer.InvariantCultureIgnoreCase.Equals(b1, b2);
			}
			else
			{
				return StringComparer.InvariantCulture.Equals(b1, b2);
			}
		}
		/// <summary>
		/// Builds an 8-letter code from the string. Each output letter is some h % 23 + 65, so it
		/// always falls in the range 'A' to 'W'.
		/// </summary>
		public string SimpleHashOf(string source)
		{
			byte h1 = 0;
			byte h2 = 0;
			byte h3 = 0;
			byte h4 = 0;
			byte h5 = 0;
			byte h6 = 0;
			byte h7 = 0;
			byte h8 = 0;

			// The input is padded with NUL characters to a multiple of 8. Example: length 5 gives
			// padding 3 and one round, while length 16 gives 8, which is reset to 0, and two
			// rounds.
			int padding = 8 - source.Length % 8;

			if (padding == 8) padding = 0;

			string target = source + string.Empty.PadRight(padding, (char)0);

			for (int i = 0; i < target.Length / 8; i++)
			{
				// Each character is cast to byte, so only its low 8 bits affect the hash.
				int c1 = (byte)target.Substring(i * 8, 1).ToCharArray()[0];
				int c2 = (byte)target.Substring(i * 8 + 1, 1).ToCharArray()[0];
				int c3 = (byte)target.Substring(i * 8 + 2, 1).ToCharArray()[0];
				int c4 = (byte)target.Substring(i * 8 + 3, 1).ToCharArray()[0];
				int c5 = (byte)target.Substring(i * 8 + 4, 1).ToCharArray()[0];
				int c6 = (byte)target.Substring(i * 8 + 5, 1).ToCharArray()[0];
				int c7 = (byte)target.Substring(i * 8 + 6, 1).ToCharArray()[0];
				int c8 = (byte)target.Substring(i * 8 + 7, 1).ToCharArray()[0];

				// Every round mixes the eight running values with the eight characters of one
				// block. Updates later in the round already see the new values of h1, h2 and the
				// others computed earlier in the same round, so the order of these lines matters.
				h1 = (byte)((h1 % 251 + h3 % 241 + h5 % 239 + h6 % 233 + c1 % 229) % 227);
				h2 = (byte)((h2 % 223 + h4 % 211 + h7 % 199 + h8 % 193 + c2 % 197) % 167);
				h3 = (byte)((h2 % 151 + h3 % 191 + h5 % 163 + h8 % 181 + c3 % 157) % 173);
				h4 = (byte)((h2 % 113 + h3 % 109 + h4 % 107 + h6 % 103 + c4 % 251) % 149);
				h5 = (byte)((h1 % 101 + h4 % 97 + h5 % 89 + h7 % 83 + c5 % 211) % 139);
				h6 = (byte)((h2 % 79 + h5 % 73 + h6 % 71 + h8 % 67 + c6 % 163) % 137);
				h7 = (byte)((h1 % 61 + h3 % 59 + h6 % 53 + h7 % 47 + c7 % 229) % 131);
				h8 = (byte)((h1 % 43 + h4 % 41 + h7 % 37 + h8 % 31 + c8 % 191) % 127);
			}

			return ((char)(h1 % 23 + 65)).ToString() +
				((char)(h2 % 23 + 65)).ToString() +
				((char)(h3 % 23 + 65)).ToString() +
				((char)(h4 % 23 + 65)).ToString() +
				((char)(h5 % 23 + 65)).ToString() +
				((char)(h6 % 23 + 65)).ToString() +
				((char)(h7 % 23 + 65)).ToString() +
				((char)(h8 % 23 + 65)).ToString();
		}
		/// <summary>
		/// True for a null reference and for DBNull.Value. A null SqlString is not a DBNull and is
		/// handled by GetFormatedValue itself.
		/// </summary>
		public bool IsNull(object obj)
		{
			if (null == obj)
			{
				return true;
			}
			else if (Convert.IsDBNull(obj))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Converts a value to SQL literal text. The type checks run in order, and anything
		/// unmatched is converted by Convert.ToString with the invariant culture.
		/// </summary>
		public string GetFormatedValue(object obj)
		{
			if (IsNull(obj) || (obj is SqlString && ((SqlString)obj).IsNull))
			{
				return "NULL";
			}
			else if (obj is string || obj is SqlString)
			{
				return SqlQuoted(obj.ToString());
			}
			else if (obj is double)
			{
				// Floating-point and decimal values use the invariant culture, so the decimal
				// separator is always a dot.
				return ((double)obj).ToString(CultureInfo.InvariantCulture);
			}
			else if (obj is float)
			{
				return ((float)obj).ToString(CultureInfo.InvariantCulture);
			}
			else if (obj is decimal)
			{
				return ((decimal)obj).ToString(CultureInfo.InvariantCulture);
			}
			else if (obj is DateTime)
			{
				// A DateTime becomes quoted text laid out as yyyyMMdd hh:mm:ss.mmm, with no date
				// separator, a 24-hour clock and three-digit milliseconds.
				return SqlQuoted(ISOFormatedDateTime((DateTime)obj));
			}
			else if (obj is Guid)
			{
				return SqlQuoted(obj.ToString());
			}
			byte[] byteArray = obj as byte[];
			if (byteArray != null)
			{
				// A byte array becomes a hex constant. Example: {0x0A, 0xFF} gives "0x0AFF".
				return "0x" + Bytes2HEX(byteArray);
			}

			return Convert.ToString(obj, CultureInfo.InvariantCulture);
		}
		/// <exception cref="ArgumentNullException"><c>data</c> is null.</exception>
		public string Bytes2HEX(byte[] data)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}

			// Makes sure the shared lookup table exists before it is indexed.
			InitializeHexBytes();

			string[] results = new string[data.Length];

			int index = 0;
			foreach (byte item in data)
			{
				results[index++] = s_hexBytes[item];
			}

			return string.Concat(results);
		}
		/// <exception cref="ArgumentNullException"><c>data</c> is null.</exception>
		public string Bytes2HEXByBlocks(byte[] data, int blockSize)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}

			InitializeHexBytes();

			// The array has room for "0x", one entry per byte, and at most one break per block.
			// The Join call below only takes the slots that were filled.
			string[] results = new string[1 + data.Length + (data.Length / blockSize + 1)];

			int index = 0;
			results[index++] = "0x";

			int counter = 0;
			foreach (byte item in data)
			{
				// A break of a backslash followed by CR LF goes in before the first byte of each
				// new block, never before the first byte. Example: 5 bytes with blockSize 2 give
				// "0x" 00 01 break 02 03 break 04, which fills 8 of the 9 slots.
				if (counter >= blockSize)
				{
					results[index++] = "\\\r\n";
					counter = 0;
				}
				results[index++] = s_hexBytes[item];

				counter++;
			}

			return string.Join(string.Empty, results, 0, index);
		}
		#endregion //Public methods
		#region Internal static methods
		internal static string ISOFormatedDateTime(DateTime dt, string dateSeparater, bool withTime, bool withMilliseconds)
		{
			// The separator goes between year, month and day. Example: "-" gives yyyy-MM-dd, and
			// an empty separator gives yyyyMMdd.
			string res = dt.ToString(string.Format(CultureInfo.InvariantCulture, "yyyy{0}MM{1}dd", dateSeparater, dateSeparater), CultureInfo.InvariantCulture);
			if (withTime)
			{
				// Hours, minutes and seconds are padded to two digits, so hour 7 is written "07".
				// Milliseconds are added only when time is included.
				res += string.Format(CultureInfo.InvariantCulture,
						" {0}:{1}:{2}",
						ZeroFirst(dt.Hour),
						ZeroFirst(dt.Minute),
						ZeroFirst(dt.Second));
				if (withMilliseconds)
				{
					res += string.Format(CultureInfo.InvariantCulture,
						".{0}",
						TwoZeroFirst(dt.Millisecond));

				}
			}
			return res;
		}

		internal static string ISOFormatedDateTime(DateTime dt)
		{
			return ISOFormatedDateTime(dt, string.Empty, true, true);
		}

		/// <summary>
		/// A single flag controls both the time and the milliseconds.
		/// </summary>
		internal static string ISOFormatedDateTime(DateTime dt, string DateSeparater, bool WithTime)
		{
			return ISOFormatedDateTime(dt, DateSeparater, WithTime, WithTime);
		}

		internal static string ISOFormatedDateTime(DateTime dt, bool WithTime, bool WithMilliseconds)
		{
			return ISOFormatedDateTime(dt, string.Empty, WithTime, WithMilliseconds);
		}
		#endregion //Internal static methods
		#region Private static methods
		/// <summary>
		/// Pads values below 10 to two digits. Example: 5 gives "05".
		/// </summary>
		private static string ZeroFirst(int val)
		{
			if (val >= 10)
			{
				return val.ToString(CultureInfo.InvariantCulture);
			}
			else
			{
				return "0" + val;
			}
		}

		/// <summary>
		/// Pads to three digits. Example: 5 gives "005" and 42 gives "042".
		/// </summary>
		private static string TwoZeroFirst(int val)
		{
			if (val >= 100)
			{
				return val.ToString(CultureInfo.InvariantCulture);
			}
			else if (val >= 10)
			{
				return "0" + val;
			}
			else
			{
				return "00" + val;
			}
		}
		#endregion //Private static methods
		#region Properties
		public string Tab
		{
			get
			{
				return "\t";
			}
		}
		/// <summary>
		/// UseBlankDelimiter gives only CR LF, with no GO. Otherwise, Sync scripts with
		/// IncludeError add an empty line and the error block after the GO.
		/// </summary>
		public string Delimiter
		{
			get
			{
				if (Options.UseBlankDelimiter)
				{
					return Cr;
				}
				else
				{
					if (Options.IncludeError && Options.ScriptType == ObjectScriptType.Sync)
					{
						return SIMPLE_DELIMITER + Cr + ErrorHandlingBlock;
					}
					else
					{
						return SIMPLE_DELIMITER;
					}
				}
			}
		}
		public string Cr
		{
			get
			{
				return "\r\n";
			}
		}
		public string Cr2
		{
			get
			{
				return "\r\n\r\n";
			}
		}
		public string Go
		{
			get
			{
				return SIMPLE_DELIMITER;
			}
		}

		/// <summary>
		/// Used where the text before it already ends with a line break.
		/// </summary>
		public string GoWithoutFirstCr
		{
			get
			{
				return "GO\r\n";
			}
		}
		public string ErrorHandlingHeader
		{
			get
			{
				return ERRHNDL_HEADER;
			}
		}
		public string ErrorHandlingFooter
		{
			get
			{
				return ERRHNDL_FOOTER;
			}
		}
		/// <summary>
		/// UseMultiLineTransactionStatement chooses between the multi-line and single-line forms.
		/// UseComplexErrorHandlingBlock chooses the forms that also insert a row into
		/// #error_status.
		/// </summary>
		public string ErrorHandlingBlock
		{
			get
			{
				if (Options.UseMultiLineTransactionStatement)
				{
					if (!Options.UseComplexErrorHandlingBlock)
					{
						return ERRHNDL_BLOCK_WITHOUT_COMMENT;
					}
					else
					{
						return ERRHNDL_BLOCK_WITH_RAISE;
					}
				}
				else
				{
					if (!Options.UseComplexErrorHandlingBlock)
					{
						return ERRHNDL_BLOCK_WITHOUT_COMMENT_SINGLE_LINE;
					}
					else
					{
						return ERRHNDL_BLOCK_WITH_RAISE_SINGLE_LINE;
					}

				}
			}
		}
		public IScriptingOptions Options
		{
			get
			{
				return options;
			}
			set
			{
				options = value;
			}
		}
		public ISummaryCollection Summaries
		{
			get
			{
				return summaries;
			}
			set
			{
				summaries = value;
			}
		}
		/// <summary>
		/// Each public event below wraps a private event field through explicit add and remove
		/// accessors. The invoke helpers further down check that field for null.
		/// </summary>
		private event QualifyObjectNames qualifyObjectNames;
		public event QualifyObjectNames QualifyObjectNames
		{
			add
			{
				qualifyObjectNames += value;
			}
			remove
			{
				qualifyObjectNames -= value;
			}
		}
		private event UnqualifyObjectNames unqualifyObjectNames;
		public event UnqualifyObjectNames UnqualifyObjectNames
		{
			add
			{
				unqualifyObjectNames += value;
			}
			remove
			{
				unqualifyObjectNames -= value;
			}
		}
		/// <summary>
		/// Returns an empty string when no handler is attached. With several handlers attached,
		/// only the last handler's return value is used.
		/// </summary>
		public string GetQualifiedScript(ISqlObject obj)
		{
			if (null != qualifyObjectNames)
			{
				return qualifyObjectNames(obj);
			}
			else
			{
				return string.Empty;
			}
		}
		public string GetUnqualifiedScript(ISqlObject obj)
		{
			if (null != unqualifyObjectNames)
			{
				return unqualifyObjectNames(obj);
			}
			else
			{
				return string.Empty;
			}
		}
		private event ParseBody onParseBody;
		public event ParseBody OnParseBody
		{
			add
			{
				onParseBody += value;
			}
			remove
			{
				onParseBody -= value;
			}
		}
		private event NormalizeExpression onNormalizeExpression;
		public event NormalizeExpression OnNormalizeExpression
		{
			add
			{
				onNormalizeExpression += value;
			}
			remove
			{
				onNormalizeExpression -= value;
			}
		}
		private event CompareExpressions onCompareExpressions;
		public event CompareExpressions OnCompareExpressions
		{
			add
			{
				onCompareExpressions += value;
			}
			remove
			{
				onCompareExpressions -= value;
			}
		}
		/// <summary>
		/// With no handler attached, the whole source is treated as the body, the header is empty,
		/// and the call reports success.
		/// </summary>
		public bool ParseBody(string source, out string header, out string body)
		{
			if (null != onParseBody)
			{
				return onParseBody(source, out header, out body);
			}
			header = string.Empty;
			body = source;
			return true;
		}
		/// <summary>
		/// With no handler attached, the source is returned as is and the call reports success.
		/// </summary>
		public bool NormalizeExpression(string source, out string normalized)
		{
			if (null != onNormalizeExpression)
			{
				return onNormalizeExpression(source, out normalized);
			}
			normalized = source;
			return true;
		}
		private event AddWithEncryption onAddWithEncryption;
		public event AddWithEncryption OnAddWithEncryption
		{
			add
			{
				onAddWithEncryption += value;
			}
			remove
			{
				onAddWithEncryption -= value;
			}
		}
		/// <summary>
		/// With no handler attached, the script is returned unchanged.
		/// </summary>
		public string AddWithEncryption(string script)
		{
			if (null != onAddWithEncryption)
			{
				return onAddWithEncryption(script);
			}
			return script;
		}
		public string CurrentUser
		{
			get
			{
				return currentUser;
			}
			set
			{
				currentUser = value;
			}
		}

		#endregion //Properties
		#region Private properties
		/// <summary>
		/// Fills the shared table under a lock on its first read, while it is still empty.
		/// SyncRoleMembers and AddRoleMembers share the same summary text.
		/// </summary>
		private static Hashtable TopObjectsComments
		{
			get
			{
				lock (s_topObjectsComments)
				{
					if (s_topObjectsComments.Count == 0)
					{
						s_topObjectsComments.Add(ScriptActionType.Create, Resources.SUMMARY_CREATE_OBJECT);
						s_topObjectsComments.Add(ScriptActionType.Alter, Resources.SUMMARY_ALTER_OBJECT);
						s_topObjectsComments.Add(ScriptActionType.Drop, Resources.SUMMARY_DROP_OBJECT);
						s_topObjectsComments.Add(ScriptActionType.Add, Resources.SUMMARY_ADD_OBJECT);
						s_topObjectsComments.Add(ScriptActionType.Bind, Resources.SUMMARY_BIND_OBJECT);
						s_topObjectsComments.Add(ScriptActionType.Unbind, Resources.SUMMARY_UNBIND_OBJECT);
						s_topObjectsComments.Add(ScriptActionType.Rebuild, Resources.SUMMARY_REBUILD_OBJECT);
						s_topObjectsComments.Add(ScriptActionType.Enable, Resources.SUMMARY_ENABLE_OBJECT);
						s_topObjectsComments.Add(ScriptActionType.Disable, Resources.SUMMARY_DISABLE_OBJECT);
						s_topObjectsComments.Add(ScriptActionType.Rename, Resources.SUMMARY_RENAME_OBJECT);
						s_topObjectsComments.Add(ScriptActionType.RenameTwice, Resources.SUMMARY_RENAME_OBJECT_TWICE);
						s_topObjectsComments.Add(ScriptActionType.ChangeRowGuid, Resources.SUMMARY_CHANGE_ROWGUIDCOL_PROPERTY_OBJECT);
						s_topObjectsComments.Add(ScriptActionType.AlterAuthorization, Resources.SUMMARY_ALTER_AUTHORIZATION_FOR_OBJECT);
						s_topObjectsComments.Add(ScriptActionType.DropRoleMembers, Resources.SUMMARY_DROP_MEMBERS_FOR_OBJECT);
						string addRoleMembers = Resources.SUMMARY_ADD_MEMBERS_FOR_OBJECT;
						s_topObjectsComments.Add(ScriptActionType.SyncRoleMembers, addRoleMembers);
						s_topObjectsComments.Add(ScriptActionType.AddRoleMembers, addRoleMembers);
					}
				}

				return s_topObjectsComments;
			}
		}
		/// <summary>
		/// Same lazy fill as the top-object table, but it holds a ChangeDisabledState entry and no
		/// role-member entries. A role-member action therefore finds no format text here.
		/// </summary>
		private static Hashtable SubObjectsComments
		{
			get
			{
				lock (s_subObjectsComments)
				{
					if (s_subObjectsComments.Count == 0)
					{
						s_subObjectsComments.Add(ScriptActionType.Create, Resources.SUMMARY_CREATE_SUBOBJECT);
						s_subObjectsComments.Add(ScriptActionType.Alter, Resources.SUMMARY_ALTER_SUBOBJECT);
						s_subObjectsComments.Add(ScriptActionType.Drop, Resources.SUMMARY_DROP_SUBOBJECT);
						s_subObjectsComments.Add(ScriptActionType.Add, Resources.SUMMARY_ADD_SUBOBJECT);
						s_subObjectsComments.Add(ScriptActionType.Bind, Resources.SUMMARY_BIND_SUBOBJECT);
						s_subObjectsComments.Add(ScriptActionType.Unbind, Resources.SUMMARY_UNBIND_SUBOBJECT);
						s_subObjectsComments.Add(ScriptActionType.Rebuild, Resources.SUMMARY_REBUILD_SUBOBJECT);
						s_subObjectsComments.Add(ScriptActionType.Enable, Resources.SUMMARY_ENABLE_SUBOBJECT);
						s_subObjectsComments.Add(ScriptActionType.Disable, Resources.SUMMARY_DISABLE_SUBOBJECT);
						s_subObjectsComments.Add(ScriptActionType.Rename, Resources.SUMMARY_RENAME_SUBOBJECT);
						s_subObjectsComments.Add(ScriptActionType.RenameTwice, Resources.SUMMARY_RENAME_SUBOBJECT_TWICE);
						s_subObjectsComments.Add(ScriptActionType.ChangeRowGuid, Resources.SUMMARY_CHANGE_ROWGUIDCOL_PROPERTY_SUBOBJECT);
						s_subObjectsComments.Add(ScriptActionType.AlterAuthorization, Resources.SUMMARY_ALTER_AUTHORIZATION_SUBOBJECT);
						s_subObjectsComments.Add(ScriptActionType.ChangeDisabledState, Resources.SUMMARY_CHANGE_CHECK_STATE_SUBOBJECT);
					}
				}
				return s_subObjectsComments;
			}
		}
		#endregion //Private properties
		#region Summary methods
		/// <summary>
		/// Adds a script object summary to the collection.
		/// </summary>
		/// <param name="summary">The summary text.</param>
		/// <param name="action">The action performed on the script object.</param>
		/// <param name="topObject">The script object the summary belongs to.</param>
		public void AddSummary(string summary, ScriptActionType action, SqlObject topObject)
		{
			if (Summaries != null)
			{
				Summaries.Add(summary, action, topObject);
			}
		}
		/// <summary>
		/// Adds a script object summary to the collection.
		/// </summary>
		/// <param name="summary">The summary text.</param>
		/// <param name="action">The action performed on the script object.</param>
		/// <param name="subObject">The child object for the script object the summary belongs to.</param>
		public void AddSummary(string summary, ScriptActionType action, SqlSubObject subObject)
		{
			if (Summaries != null)
			{
				Summaries.Add(summary, action, subObject);
			}				
		}		
		#endregion

		/// <summary>
		/// Strips the listed punctuation and spaces. Example: "dbo.My Table" gives "dboMyTable". A
		/// double quote is removed only as a doubled pair, not on its own.
		/// </summary>
		public string RemoveWrongCharchters(string inputString)
		{
			StringBuilder builder = new StringBuilder(inputString);
			builder.Replace(@"/", string.Empty);
			builder.Replace(@"\", string.Empty);
			builder.Replace(".", string.Empty);
			builder.Replace("<", string.Empty);
			builder.Replace(">", string.Empty);
			builder.Replace("&", string.Empty);
			builder.Replace("#", string.Empty);
			builder.Replace("@", string.Empty);
			builder.Replace("!", string.Empty);
			builder.Replace(",", string.Empty);
			builder.Replace("$", string.Empty);
			builder.Replace("%", string.Empty);
			builder.Replace("^", string.Empty);
			builder.Replace("*", string.Empty);
			builder.Replace("+", string.Empty);
			builder.Replace("?", string.Empty);
			builder.Replace("|", string.Empty);
			builder.Replace(":", string.Empty);
			builder.Replace(";", string.Empty);
			builder.Replace("'", string.Empty);
			builder.Replace("\"\"", string.Empty);
			builder.Replace("~", string.Empty);
			builder.Replace(");", string.Empty);
			builder.Replace("(", string.Empty);
			builder.Replace(")", string.Empty);
			builder.Replace("-", string.Empty);
			builder.Replace(" ", string.Empty);
			
			return builder.ToString();
		}

		/// <summary>
		/// MemoryStream.WriteTo copies the whole buffer regardless of Position, so the text is read
		/// from the start of the data. The reader uses its default encoding. A stream that cannot
		/// be read, such as a closed one, gives an empty string and false.
		/// </summary>
		public static bool MemoryStreamToString(MemoryStream stream, out string streamContent)
		{
			if (stream.CanRead)
			{
				MemoryStream _tmpStream = new MemoryStream(stream.Capacity);
				stream.WriteTo(_tmpStream); //create my own stream because of the .Dispose method
				_tmpStream.Flush();
				_tmpStream.Seek(0, SeekOrigin.Begin);

				StreamReader sr = new StreamReader(_tmpStream);
				streamContent = sr.ReadToEnd();
				sr.Close();
				
				return true;
			}
			
			streamContent = string.Empty;
			return false;
		}
		
		/// <summary>
		/// Same as the overload above, except that the caller's encoding is used to decode the
		/// copied bytes.
		/// </summary>
		public static bool MemoryStreamToString(MemoryStream stream, out string streamContent, Encoding encoding)
		{
			if (stream.CanRead)
			{
				MemoryStream _tmpStream = new MemoryStream(stream.Capacity);
				stream.WriteTo(_tmpStream); //create my own stream because of the .Dispose method
				_tmpStream.Flush();
				_tmpStream.Seek(0, SeekOrigin.Begin);

				StreamReader sr = new StreamReader(_tmpStream, encoding);
				streamContent = sr.ReadToEnd();
				sr.Close();
				
				return true;
			}
			
			streamContent = string.Empty;
			return false;
		}

		/// <summary>
		/// The script goes through SqlQuoted and is prefixed with N so that it is passed as a
		/// Unicode literal.
		/// </summary>
		public string EncloseInExecuteSql(string script)
		{
			return string.Format(CultureInfo.InvariantCulture, "EXEC sp_executesql N{0}", SqlQuoted(script));
		}
		#region Static private methods
		/// <summary>
		/// Builds all 256 entries once, with "X2" giving two upper-case hex digits. Example: 10
		/// gives "0A". Later calls reuse the table.
		/// </summary>
		private static void InitializeHexBytes()
		{
			if (s_hexBytes == null)
			{
				s_hexBytes = new string[256];
				for (int i = 0; i <= 255; i++)
				{
					s_hexBytes[i] = i.ToString("X2");
				}
			}
		}
		#endregion //Static private methods
	}
}
