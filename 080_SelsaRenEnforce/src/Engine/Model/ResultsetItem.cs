/*
 * Holds one rule evaluation outcome for a SQL object inside a Resultset and derives display and
 * export values from it. The constructor takes its ID from the owner collection's current count
 * and formats it as a zero-padded nine-digit name. Put then fills the rule, database, object,
 * result, timing and error fields in one call. Category, ObjectType, RuleID, Severity and the XML
 * export all read through Rule, so they depend on Put having run. GetPositionForItem and
 * GridDisplayName turn Context, ContextIndex and SubObject into a line:column position and a short
 * label, and ToXmlElement writes the fields selected by export flags.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using static System.Math;
using System.Text;
using System.Xml;

using SelsaRen.Enforce.SqlMetaData;
using SelsaRen.Enforce.SqlScript;
using SelsaRen.Enforce.SqlServer;
using SelsaRen.Enforce.Source;

namespace SelsaRen.Enforce.Engine.Model
{
	public class ResultsetItem : ModelObject, IResultsetItemProvider
	{
		public readonly Resultset               OwnerCollection;
		public string                           ErrorMessage { get; private set; } = string.Empty;
		public bool                             IsChecked { get; set; } = true;
		public string                           LogInfo { get; private set; } = string.Empty;
		public bool                             Matched { get; set; } = true;
		public string                           SqlObjectName { get; private set; } = string.Empty;
		public string                           Advice { get; set; } = string.Empty;
		public string                           FixSQL { get; set; } = string.Empty;
		public string                           Notes { get; set; } = string.Empty;
		public string                           Arguments { get; set; } = string.Empty;

		internal ResultsetItem(Resultset ownerColl)
		{
			OwnerCollection = ownerColl;
			// The ID is the number of items the owner collection holds at construction time. For
			// example, with 41 existing items the ID is 41 and Name becomes 000000041.
			id              = ownerColl.Count;
			Name            = ID.ToString("000000000");
		}

		#region IResultsetItemProvider Members

		public Category Category
		{
			get
			{
				return Rule.Category;
			}
		}

		public object Context { get; set; }

		public int ContextIndex { get; set; }

		/// <summary>
		/// A string context is returned as is and a Statement gives its Definition. No context
		/// gives the literal text null, and any other object gives its ToString.
		/// </summary>
		public string ContextName
		{
			get
			{
				if (Context is string)
				{
					return Context as string;
				}
				else if (Context is Statement)
				{
					return (Context as Statement).Definition;
				}
				else if (Context == null)
				{
					return "null";
				}

				return Context.ToString();
			}
		}

		public Database Database { get; private set; }

		public string DatabaseName
		{
			get
			{
				return Database == null ? string.Empty : Database.Name;
			}
		}

		public Exception Error { get; private set; }

		public RunResultScope ErrorType { get; }

		public RunResultScope EvalResult { get; set; }

		/// <summary>
		/// Builds a line:column text in which the column is made zero-based by subtracting one,
		/// then clamped at zero. Three sources are tried in order: a ParamVariable sub object, a
		/// string context naming a substring or index search, and then a ScriptPart sub object that
		/// is not a whole SQLScript. Anything else yields null.
		/// </summary>
		public string GetPositionForItem
		{
			get
			{
				if (SubObject is ParamVariable)
				{
					if (Context != null)
					{
						Statement statement = Context as Statement;
						if (statement != null)
						{
							string      text    = statement.ToString();
							string      name    = (SubObject as ParamVariable).Name;
							int         offset  = Max(0, GetNOccurence(text, name, Max(0, ContextIndex)));

							return statement.Line.ToString() + ":" + Max(0, statement.CharNumber + offset - 1).ToString();
						}
					}

					// Without a Statement context, the parameter's own recorded line and character
					// are used.
					return (SubObject as ParamVariable).Line.ToString() + ":" + Max(0, (SubObject as ParamVariable).CharNumber - 1).ToString();
				}

				if (Context is string)
				{
					string ctxStr = (string)Context;
					// Only string contexts that ContainsIgnoreCase matches against these search
					// keywords are treated as index positions into text.
					if (ctxStr.ContainsIgnoreCase("substring", "indexof", "subindexof"))
					{
						string  str;
						// The subindex variants measure ContextIndex in the sub object's text, and
						// the others measure it in the main SQL object's text.
						if (ctxStr.ContainsIgnoreCase("subindexof", "subindexdirect"))
						{
							str = SubObject.ToString();
						}
						else
						{
							str = SqlObject.ToString();
						}

						// The text before ContextIndex is cut into lines. The index of the last
						// piece becomes the relative line, and that piece's length becomes the
						// column within it.
						string[] outStrNtext = str.Substring(0, ContextIndex).ToLines();

						int line    = outStrNtext.Length - 1;
						int cert    = outStrNtext[outStrNtext.Length - 1].Length;
						if (ctxStr.ContainsIgnoreCase("subindexof"))
						{
							if (SubObject is ScriptPart)
							{
								ScriptPart  tmp = (SubObject as ScriptPart);
								// The part's own start character is added only when the match lies
								// on the part's first line. On later lines the column already
								// counts from the line start.
								if (line == 0)
								{
									cert += tmp.CharNumber;
								}

								// A TryCatchStatement always gets one extra line and one extra
								// column. Other parts get one extra column only when the match
								// lies past their first line.
								if (SubObject is TryCatchStatement)
								{
									line++;
									cert++;
								}
								else if (line > 0)
								{
									cert++;
								}

								// Adding the part's starting line turns the relative line into an
								// absolute one.
								line += tmp.Line;
							}
						}
						else
						{
							if (SqlObject is ScriptPart)
							{
								ScriptPart tmp = (SqlObject as ScriptPart);
								if (line == 0)
								{
									cert += tmp.CharNumber;
								}

								line += tmp.Line;
							}
						}

						// Continuing that example, column 12 minus one gives the text 12:11.
						return line.ToString() + ":" + Max(0, cert - 1).ToString();
					}
				}

				// A whole SQLScript is excluded, so it gets no position and falls through to null.
				if ((SubObject is ScriptPart) &&
					!(SubObject is SQLScript))
				{
					return (SubObject as ScriptPart).Line.ToString()             + ":" +
						   Max(0, (SubObject as ScriptPart).CharNumber - 1).ToString();
				}

				return null;
			}
		}

		[SuppressMessage("Potential Code Quality Issues", "RECS0082:Parameter has the same name as a member and hides it", Justification = "<Pending>")]
		private static int GetNOccurence(string str, string val, int cnt = 1)
		{
			int         index   = str.IndexOf(val);
			for (int i = 0; i < cnt; i++)
			{
				if (index == -1)
				{
					return -1;
				}

				index = str.IndexOf(val, index + 1);
			}

			return index;
		}

		/// <summary>
		/// Caches the label once it is computed; null means it has not been computed yet.
		/// </summary>
		private string              gridDisplayName;
		/// <summary>
		/// Picks a short label for the result grid from one of these sources: a parameter's name,
		/// leading words around a substring or index match, a script part's Definition, or a name
		/// from the statement's first identifier or the server sub object.
		/// </summary>
		public string GridDisplayName
		{
			get
			{
				if (gridDisplayName == null)
				{
					SqlServerSubObject soo = SqlObject as SqlServerSubObject;
					Statement st = SqlObject as Statement;

					if (SubObject is ParamVariable)
					{
						gridDisplayName = (SubObject as ParamVariable).Name;
						return gridDisplayName;
					}
					else if (Context is string &&
							 (Context as string).ContainsIgnoreCase("substring", "indexof", "subindexof"))
					{
						string  str;
						int     maxWords   = 3;

						// Only an exact, case-sensitive subindexof context reads the sub object's
						// text from ContextIndex onward and keeps a single word. Every other
						// matched context keeps up to three words from the SQL object's text
						// before ContextIndex.
						if ((Context as string).CompareTo("subindexof") == 0)
						{
							string tmp = SubObject.ToString();
							maxWords = 1;
							str = tmp.Substring(ContextIndex);
						}
						else
						{
							str = SqlObject.ToString().Substring(0, ContextIndex);
						}

						string[]    words   = str.SplitWords();
						// Min covers texts with fewer words than the limit. For example, with
						// maxWords 3 and only two words, both are joined by one space.
						int         upLimit = Min(maxWords, words.Length);
						StringBuilder   buff    = new StringBuilder();
						for (int i = 0; i < upLimit; i++)
						{
							if (buff.Length > 0)
							{
								buff.Append(' ');
							}

							buff.Append(words[i]);
						}

						gridDisplayName = buff.ToString();
						return gridDisplayName;
					}
					else if (SubObject is ScriptPart)
					{
						gridDisplayName = (SubObject as ScriptPart).Definition;
						return gridDisplayName;
					}
					else
					{
						if (soo == null)
						{
							if (st.Identifiers.Length > 0)
							{
								// ObjectOrOwner reduces the first identifier to its object name
								// part.
								gridDisplayName = ObjectOrOwner(true, st.Identifiers[0]);
							}
							else if (st.Identifiers.Length == 0)
							{
								gridDisplayName = "n/a";
							}
						}
						else
						{
							gridDisplayName = EnforceApplicationObject.GetNameForGrid((SqlServerSubObject)SqlObject);
						}
					}
				}

				return gridDisplayName;
			}
		}

		public SqlObjectType ObjectType
		{
			get
			{
				return Rule.ObjectType;
			}
		}

		private string owner = null;
		/// <summary>
		/// In the SelsaRenEnforce application the owner is cached, and Put already fills it from
		/// the schema name, so identifier parsing runs only while the cache is still null. In other
		/// applications the server name is reported instead.
		/// </summary>
		public string Owner
		{
			get
			{
				if (Controller.Instance.Application == Controller.EngineApplication.SelsaRenEnforce)
				{
					if (owner == null)
					{
						Statement st = SqlObject as Statement;
						string owner = string.Empty;
						if (st.Identifiers.Length > 0)
						{
							// With false, ObjectOrOwner takes the first bracketed part of an
							// identifier that has at least three parts.
							owner = ObjectOrOwner(false, st.Identifiers[0]);
						}
						else if (st.Identifiers.Length == 0)
						{
							owner = "n/a";
						}

						this.owner = owner;
					}

					return owner;
				}

				return SqlObject.Server.Name;
			}
		}

		public EnforceRulePrincipal Rule { get; private set; }

		public int RuleID
		{
			get
			{
				return Rule.ID;
			}
		}

		public SeverityModel Severity
		{
			get
			{
				return Rule.SeverityValue;
			}
		}

		public IRuledObjectBase SqlObject { get; private set; }

		public string SqlSubObjectName
		{
			get
			{
				if (SubObject is ParamVariable)
				{
					return (SubObject as ParamVariable).Name;
				}
				else if (SubObject is ScriptPart)
				{
					return (SubObject as ScriptPart).Definition;
				}
				else if (SubObject == null)
				{
					return "null";
				}

				return SubObject.ToString();
			}
		}

		public object SubObject { get; set; }

		public ulong TimeElapsed { get; private set; }

		public uint Impact { get; set; }
		#endregion

		#region Methods
		public void ClearLogInfo()
		{
			LogInfo = string.Empty;
		}

		public void LogTrace(string anInfo)
		{
			// Each line of the message is indented by a fixed run of spaces and ended with a
			// newline. Repeated calls therefore build one growing multi-line log until
			// ClearLogInfo resets it.
			string[]    lines   = anInfo.Split(new [] { Environment.NewLine }, StringSplitOptions.None);
			StringBuilder   buff    = new StringBuilder(anInfo.Length);
			foreach (string line in lines)
			{
				buff.Append("                  ");
				buff.AppendLine(line);
			}
			
			LogInfo += buff.ToString();
		}
		#endregion

		#region Internal Methods
		internal override void Load(DataRow row)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Fills every result field in one call and must run before any member that reads Rule. The
		/// display name and schema name of the SQL object are computed here once. Advice falls back
		/// to the rule's advice only when none was set earlier, and compliant results carry no fix
		/// script.
		/// </summary>
		internal void Put(EnforceRulePrincipal aRule, Database db, IRuledObjectBase anSqlObject, RunResultScope aResult, ulong aTimeElapsed, Exception anException, string anErrorMessage, uint anImpact)
		{
			Rule            = aRule;
			Database        = db;
			SqlObject       = anSqlObject;
			SqlObjectName   = EnforceApplicationObject.GetDisplayName(anSqlObject);
			owner           = EnforceApplicationObject.GetSchemaName(SqlObject);
			EvalResult      = aResult;
			TimeElapsed     = aTimeElapsed;
			Error           = anException;
			ErrorMessage    = anErrorMessage;
			Impact          = anImpact;

			if (Advice.Length == 0)
			{
				Advice = Rule.Advice;
			}

			if (EvalResult == RunResultScope.Compliant)
			{
				FixSQL = string.Empty;
			}
		}

		internal override void Save(DataSet ds)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Each flag set in exportFlags adds one child element, and children are written in a fixed
		/// order regardless of which flags are set. The objectName element is built by
		/// GetDisplayName, whose second argument is true only when the ParentName flag is absent.
		/// </summary>
		internal XmlElement ToXmlElement(XmlDocument anXmlDoc, ResultsetExportFlags exportFlags)
		{
			XmlElement  outEl   = anXmlDoc.CreateElement("resultsetItem");
			IRuledObjectBase pV = null;

			if ((exportFlags & ResultsetExportFlags.Id) == ResultsetExportFlags.Id)
			{
				XmlElement el   = anXmlDoc.CreateElement("id");
				el.InnerText    = ID.ToString();
				outEl.AppendChild(el);
			}

			if ((exportFlags & ResultsetExportFlags.EvalResult) == ResultsetExportFlags.EvalResult)
			{
				XmlElement el   = anXmlDoc.CreateElement("evalResult");
				el.InnerText    = EvalResult.ToString();
				outEl.AppendChild(el);
			}

			if ((exportFlags & ResultsetExportFlags.ObjectType) == ResultsetExportFlags.ObjectType)
			{
				XmlElement el   = anXmlDoc.CreateElement("objectType");
				el.InnerText    = Rule.ObjectType.ToString();
				outEl.AppendChild(el);
			}

			if ((exportFlags & ResultsetExportFlags.ObjectName) == ResultsetExportFlags.ObjectName)
			{
				XmlElement el   = anXmlDoc.CreateElement("objectName");
				el.InnerText = EnforceApplicationObject.GetDisplayName(SqlObject, (exportFlags & ResultsetExportFlags.ParentName) != ResultsetExportFlags.ParentName);
				outEl.AppendChild(el);
			}

			// The parent is looked up even when neither parent flag is set. A null parent yields
			// an empty parentType.
			pV = EnforceApplicationObject.GetParentFor(SqlObject);
			if ((exportFlags & ResultsetExportFlags.ParentType) == ResultsetExportFlags.ParentType)
			{
				XmlElement  el = anXmlDoc.CreateElement("parentType");
				el.InnerText = pV != null ? pV.GetType().Name : string.Empty;
				outEl.AppendChild(el);
			}

			if ((exportFlags & ResultsetExportFlags.ParentName) == ResultsetExportFlags.ParentName)
			{
				XmlElement el   = anXmlDoc.CreateElement("parentName");
				el.InnerText = EnforceApplicationObject.GetDisplayName(pV, false);
				outEl.AppendChild(el);
			}

			if ((exportFlags & ResultsetExportFlags.Database) == ResultsetExportFlags.Database)
			{
				XmlElement el   = anXmlDoc.CreateElement("database");
				el.InnerText    = Database != null ? Database.ToString() : string.Empty;
				outEl.AppendChild(el);
			}

			if ((exportFlags & ResultsetExportFlags.Owner) == ResultsetExportFlags.Owner)
			{
				XmlElement el   = anXmlDoc.CreateElement("ownerOrSchema");
				// Reading Owner here can trigger its lazy identifier parsing.
				el.InnerText = Owner != null ? Owner : string.Empty;
				outEl.AppendChild(el);
			}

			if ((exportFlags & ResultsetExportFlags.RuleGuid) == ResultsetExportFlags.RuleGuid)
			{
				XmlElement el   = anXmlDoc.CreateElement("ruleGuid");
				el.InnerText    = Rule.GUID.ToString();
				outEl.AppendChild(el);
			}

			if ((exportFlags & ResultsetExportFlags.RuleName) == ResultsetExportFlags.RuleName)
			{
				XmlElement el   = anXmlDoc.CreateElement("ruleName");
				el.InnerText    = Rule.Name;
				outEl.AppendChild(el);
			}

			if ((exportFlags & ResultsetExportFlags.CategoryName) == ResultsetExportFlags.CategoryName)
			{
				XmlElement el   = anXmlDoc.CreateElement("categoryName");
				el.InnerText    = Rule.Category.Name;
				outEl.AppendChild(el);
			}

			if ((exportFlags & ResultsetExportFlags.SeverityName) == ResultsetExportFlags.SeverityName)
			{
				XmlElement el   = anXmlDoc.CreateElement("severityName");
				el.InnerText    = Rule.SeverityValue.Name;
				outEl.AppendChild(el);
			}

			if ((exportFlags & ResultsetExportFlags.SeverityImpact) == ResultsetExportFlags.SeverityImpact)
			{
				XmlElement el   = anXmlDoc.CreateElement("severityImpact");
				el.InnerText    = Severity.Impact.ToString();
				outEl.AppendChild(el);
			}

			if ((exportFlags & ResultsetExportFlags.Note) == ResultsetExportFlags.Note)
			{
				XmlElement el   = anXmlDoc.CreateElement("note");
				el.InnerText    = Notes;
				outEl.AppendChild(el);
			}

			if ((exportFlags & ResultsetExportFlags.FixSql) == ResultsetExportFlags.FixSql)
			{
				XmlElement el   = anXmlDoc.CreateElement("fixSql");
				el.InnerText    = FixSQL;
				outEl.AppendChild(el);
			}

			if ((exportFlags & ResultsetExportFlags.Path) == ResultsetExportFlags.Path)
			{
				XmlElement el   = anXmlDoc.CreateElement("path");
				el.InnerText    = EnforceApplicationObject.GetPathForObject(SqlObject);
				outEl.AppendChild(el);
			}

			if ((exportFlags & ResultsetExportFlags.TimeElapsed) == ResultsetExportFlags.TimeElapsed)
			{
				XmlElement el   = anXmlDoc.CreateElement("timeElapsed");
				el.InnerText    = TimeElapsed.ToString();
				outEl.AppendChild(el);
			}

			return outEl;
		}

		/// <summary>
		/// Splits a bracketed identifier on '[' and ']' and drops empty pieces. For an object name,
		/// a single piece is returned as is and three or more pieces yield the third; for an owner,
		/// three or more pieces yield the first. Any other case, including exactly two pieces,
		/// gives n/a. Example: [dbo].[T] splits into dbo, ., T, so the object name is T and the
		/// owner is dbo.
		/// </summary>
		private string ObjectOrOwner(bool oName, string identifier)
		{
			string[]		arr;
			arr					= identifier.Split(new [] { '[', ']' }, StringSplitOptions.RemoveEmptyEntries);
			if (oName && arr.Length == 1)
			{
				identifier = arr[0];
			}
			else if (oName && arr.Length > 2)
			{
				identifier = arr[2];
			}
			else if (!oName && arr.Length > 2)
			{
				identifier = arr[0];
			}
			else
			{
				identifier = "n/a";
			}

			return identifier;
		}
		#endregion
	}
}
