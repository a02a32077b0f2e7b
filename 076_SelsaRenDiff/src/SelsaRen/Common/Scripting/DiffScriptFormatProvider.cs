/*
 * Builds the readable summary lines that head each change in a generated diff script, and hands
 * every other formatting request to one inner ScriptFormatProvider. Two resource-backed string
 * sets, one for top-level objects and one for sub-objects, fill two Hashtables keyed by
 * ScriptActionType. The static constructor fills both tables once. ProcessSummary looks up the
 * action's format and fills in the class name, names and parent. It records the text in Summaries
 * when one is set, then returns the printed comment followed by the Go separator. Shared state
 * such as Options, CurrentUser and Summaries lives in the inner provider.
 */
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Properties;
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Action wording for top-level objects. Each field is read from GuiStrings once, when the type
    /// initializes. GetSummaryForObject uses it as a format string, passing the lowercase class
    /// name as argument {0} and the qualified name as argument {1}.
    /// </summary>
    abstract class ScriptActionDescription
    {
        /// <summary>
        /// The type only holds static strings; an abstract class with a protected constructor
        /// cannot be created directly.
        /// </summary>
        protected ScriptActionDescription()
        {
        }

        public static readonly string Add = GuiStrings.ActionAdd;
        public static readonly string Alter = GuiStrings.ActionAlter;
        public static readonly string AlterAuthorization = GuiStrings.ActionAlterAuthorizationFor;
        public static readonly string Bind = GuiStrings.ActionBind;
        public static readonly string ChangeRowGuid = GuiStrings.ActionChangeROWGUIDCOL;
        public static readonly string Create = GuiStrings.ActionCreate;
        public static readonly string Disable = GuiStrings.ActionDisable;
        public static readonly string Drop = GuiStrings.ActionDrop;
        public static readonly string DropRoleMembers = GuiStrings.ActionDropMembersFor;
        public static readonly string Enable = GuiStrings.ActionEnable;
        public static readonly string Rebuild = GuiStrings.ActionRebuild;
        public static readonly string Rename = GuiStrings.ActionRename;
        public static readonly string RenameTwice = GuiStrings.ActionRenameTwice;
        public static readonly string SyncRoleMembers = GuiStrings.ActionAddVMembersFor;
        public static readonly string Unbind = GuiStrings.ActionUnbind;

    }

    /// <summary>
    /// Action wording for sub-objects, formatted with three arguments: the lowercase class name,
    /// the sub-object name and the parent's qualified name. ChangeDisabledState exists only in this
    /// set, while DropRoleMembers and SyncRoleMembers exist only in the top-level set.
    /// </summary>
    abstract class ScriptActionDescriptionForSubObjects
    {
        protected ScriptActionDescriptionForSubObjects()
        {
        }

        public static readonly string Add = GuiStrings.ActionAddTo;
        public static readonly string Alter = GuiStrings.ActionAlterOn;
        public static readonly string AlterAuthorization = GuiStrings.ActionAlterAuthorizationFor;
        public static readonly string Bind = GuiStrings.ActionBindTo;
        public static readonly string ChangeDisabledState = GuiStrings.ActionChangeCheckStateForOn;
        public static readonly string ChangeRowGuid = GuiStrings.ActionChangeROWGUIDCOLOn;
        public static readonly string Create = GuiStrings.ActionCreateOn;
        public static readonly string Disable = GuiStrings.ActionDisableOn;
        public static readonly string Drop = GuiStrings.ActionDropFrom;
        public static readonly string Enable = GuiStrings.ActionEnableOn;
        public static readonly string Rebuild = GuiStrings.ActionRebuildOn;
        public static readonly string Rename = GuiStrings.ActionRenameOn;
        public static readonly string RenameTwice = GuiStrings.ActionRenameOnTwice;
        public static readonly string Unbind = GuiStrings.ActionUnbindFrom;

    }

    /// <summary>
    /// Implements IScriptFormatProvider by forwarding nearly every member to prov. It formats
    /// summary text itself from the two static tables.
    /// </summary>
    public class DiffScriptFormatProvider : IScriptFormatProvider
	{
		/// <summary>
		/// Maps ScriptActionType to a format string; both tables are filled only by the static
		/// constructor and are shared by all instances. The Hashtable indexer returns null for an
		/// action that has no entry.
		/// </summary>
		private static readonly Hashtable SubObjectsComments;
		private static readonly Hashtable TopObjectsComments;

		/// <summary>
		/// Runs once before the type is first used, so the tables are complete before any summary
		/// is formatted.
		/// </summary>
		static DiffScriptFormatProvider()
		{

            SubObjectsComments = new Hashtable();
			TopObjectsComments = new Hashtable();

			TopObjectsComments.Add(ScriptActionType.Create, ScriptActionDescription.Create);
			TopObjectsComments.Add(ScriptActionType.Alter, ScriptActionDescription.Alter);
			TopObjectsComments.Add(ScriptActionType.Drop, ScriptActionDescription.Drop);
			TopObjectsComments.Add(ScriptActionType.Add, ScriptActionDescription.Add);
			TopObjectsComments.Add(ScriptActionType.Bind, ScriptActionDescription.Bind);
			TopObjectsComments.Add(ScriptActionType.Unbind, ScriptActionDescription.Unbind);
			TopObjectsComments.Add(ScriptActionType.Rebuild, ScriptActionDescription.Rebuild);
			TopObjectsComments.Add(ScriptActionType.Enable, ScriptActionDescription.Enable);
			TopObjectsComments.Add(ScriptActionType.Disable, ScriptActionDescription.Disable);
			TopObjectsComments.Add(ScriptActionType.Rename, ScriptActionDescription.Rename);
			TopObjectsComments.Add(ScriptActionType.RenameTwice, ScriptActionDescription.RenameTwice);
			TopObjectsComments.Add(ScriptActionType.ChangeRowGuid, ScriptActionDescription.ChangeRowGuid);
			TopObjectsComments.Add(ScriptActionType.AlterAuthorization, ScriptActionDescription.AlterAuthorization);
			TopObjectsComments.Add(ScriptActionType.DropRoleMembers, ScriptActionDescription.DropRoleMembers);
			TopObjectsComments.Add(ScriptActionType.SyncRoleMembers, ScriptActionDescription.SyncRoleMembers);
			TopObjectsComments.Add(ScriptActionType.SyncRoleMembers, ScriptActionDescription.SyncRoleMembers);
			
			SubObjectsComments.Add(ScriptActionType.Create, ScriptActionDescriptionForSubObjects.Create);
			SubObjectsComments.Add(ScriptActionType.Alter, ScriptActionDescriptionForSubObjects.Alter);
			SubObjectsComments.Add(ScriptActionType.Drop, ScriptActionDescriptionForSubObjects.Drop);
			SubObjectsComments.Add(ScriptActionType.Add, ScriptActionDescriptionForSubObjects.Add);
			SubObjectsComments.Add(ScriptActionType.Bind, ScriptActionDescriptionForSubObjects.Bind);
			SubObjectsComments.Add(ScriptActionType.Unbind, ScriptActionDescriptionForSubObjects.Unbind);
			SubObjectsComments.Add(ScriptActionType.Rebuild, ScriptActionDescriptionForSubObjects.Rebuild);
			SubObjectsComments.Add(ScriptActionType.Enable, ScriptActionDescriptionForSubObjects.Enable);
			SubObjectsComments.Add(ScriptActionType.Disable, ScriptActionDescriptionForSubObjects.Disable);
			SubObjectsComments.Add(ScriptActionType.Rename, ScriptActionDescriptionForSubObjects.Rename);
			SubObjectsComments.Add(ScriptActionType.RenameTwice, ScriptActionDescriptionForSubObjects.RenameTwice);
			SubObjectsComments.Add(ScriptActionType.ChangeRowGuid, ScriptActionDescriptionForSubObjects.ChangeRowGuid);
			SubObjectsComments.Add(ScriptActionType.AlterAuthorization, ScriptActionDescriptionForSubObjects.AlterAuthorization);
			SubObjectsComments.Add(ScriptActionType.ChangeDisabledState, ScriptActionDescriptionForSubObjects.ChangeDisabledState);
		}

		public string GoWithoutFirstCr
		{
			get
			{
				return this.prov.GoWithoutFirstCr;
			}
		}

		public void AddSummary(string summary, ScriptActionType action, SqlObject topObject)
		{
			this.prov.AddSummary(summary, action, topObject);
		}

		public void AddSummary(string summary, ScriptActionType action, SqlSubObject subObject)
		{
			this.prov.AddSummary(summary, action, subObject);
		}

		public string AddWithEncryption(string script)
		{
			return this.prov.AddWithEncryption(script);
		}

		public string BuildQualifiedName(string owner, string name)
		{
			return this.prov.BuildQualifiedName(owner, name);
		}

		public string BuildQualifiedName(string name)
		{
			return this.prov.BuildQualifiedName(name);
		}

		public string BuildTypeStatement(string typeName, int prec, int scale)
		{
			return this.prov.BuildTypeStatement(typeName, prec, scale);
		}

		public string BuildTypeStatement(string typeName, int prec, int scale, bool quoteTypeName)
		{
			return this.prov.BuildTypeStatement(typeName, prec, scale, quoteTypeName);
		}

		public string BuildTypeStatement(string typeName, int prec, int scale, bool assignZeroScale, bool quoteTypeName)
		{
			return this.prov.BuildTypeStatement(typeName, prec, scale, assignZeroScale, quoteTypeName);
		}

		public string Bytes2HEX(byte[] data)
		{
			return this.prov.Bytes2HEX(data);
		}

		public string Bytes2HEXByBlocks(byte[] data, int blockSize)
		{
			return this.prov.Bytes2HEXByBlocks(data, blockSize);
		}

		public bool CaseOptedEqualBodies(string body1, string body2)
		{
			return this.prov.CaseOptedEqualBodies(body1, body2);
		}

		public bool CaseOptedEqualNames(string name1, string name2)
		{
			return this.prov.CaseOptedEqualNames(name1, name2);
		}

		public bool CaseOptedEqualNormalizedBodies(string body1, string body2)
		{
			return this.prov.CaseOptedEqualNormalizedBodies(body1, body2);
		}

		public int CompareStrings(string string1, string string2, bool ignoreCase)
		{
			return this.prov.CompareStrings(string1, string2, ignoreCase);
		}

		public string Cr
		{
			get
			{
				return this.prov.Cr;
			}
		}

		public string Cr2
		{
			get
			{
				return this.prov.Cr2;
			}
		}
 
		/// <summary>
		/// Stored on the inner provider, so formatting done there sees the same value.
		/// </summary>
		public string CurrentUser
		{
			get
			{
				return this.prov.CurrentUser;
			}
			set
			{
				this.prov.CurrentUser = value;
			}
		}

		public string Delimiter
		{
			get
			{
				return this.prov.Delimiter;
			}
		}

		public string EncloseInExecuteSql(string script)
		{
			return this.prov.EncloseInExecuteSql(script);
		}

		public string ErrorHandlingBlock
		{
			get
			{
				return this.prov.ErrorHandlingBlock;
			}
		}

		public string ErrorHandlingFooter
		{
			get
			{
				return this.prov.ErrorHandlingFooter;
			}
		}

		public string ErrorHandlingHeader
		{
			get
			{
				return this.prov.ErrorHandlingHeader;
			}
		}

		public string GetComment(string text)
		{
			return this.prov.GetComment(text);
		}

		public string GetFormatedValue(object obj)
		{
			return this.prov.GetFormatedValue(obj);
		}

		public string GetPrint(string text)
		{
			return this.prov.GetPrint(text);
		}

		/// <summary>
		/// The delegated print-and-comment overloads use the inner provider's own wording.
		/// ProcessSummary instead builds its text from this class's tables and passes only the
		/// finished string on.
		/// </summary>
		public string GetPrintAndComment(ScriptActionType action, ISqlObject obj)
		{
			return this.prov.GetPrintAndComment(action, obj);
		}

		public string GetPrintAndComment(ScriptActionType action, ISqlSubObject obj)
		{
			return this.prov.GetPrintAndComment(action, obj);
		}

		public string GetPrintAndComment(string text)
		{
			return this.prov.GetPrintAndComment(text);
		}

		public string GetQualifiedScript(ISqlObject obj)
		{
			return this.prov.GetQualifiedScript(obj);
		}

		/// <summary>
		/// Looks up the top-level format for the action and fills it with the class name,
		/// lowercased by SqlHelper, and the object's qualified name. An action missing from
		/// TopObjectsComments yields a null format, and string.Format throws ArgumentNullException
		/// on that.
		/// </summary>
		public string GetSummaryForObject(ScriptActionType action, ISqlObject obj)
		{
			return string.Format(CultureInfo.CurrentCulture, (string)TopObjectsComments[action], SqlHelper.GetObjectNameLowercase(obj.ObjectClassName), obj.QualifiedName);
		}

		public string GetSummaryForObject(ScriptActionType action, ISqlSubObject obj)
		{
			StringBuilder sb = new StringBuilder();

			// A sub-object that has no name of its own gets text with the name slot removed; only
			// full-text indexes qualify, as decided by IsSubObjectWithoutName.
			if (!IsSubObjectWithoutName(obj))
			{
				sb.AppendFormat((string)SubObjectsComments[action], SqlHelper.GetObjectNameLowercase(obj.ObjectClassName), obj.Name, obj.Parent.QualifiedName);
			}
			else
			{
				// Removing the literal "{1} " deletes the name placeholder together with the space
				// after it, so no double space is left. The empty string still passed as argument
				// {1} then goes unused. For a format written as "X {0} {1} on {2}" the result is
				// "X {0} on {2}", which then takes the class name and the parent's name.
				sb.AppendFormat(((string)SubObjectsComments[action]).Replace("{1} ", ""), SqlHelper.GetObjectNameLowercase(obj.ObjectClassName), "", obj.Parent.QualifiedName);
			}

			return sb.ToString();
		}

		public string GetUnqualifiedScript(ISqlObject obj)
		{
			return this.prov.GetUnqualifiedScript(obj);
		}

		public string Go
		{
			get
			{
				return this.prov.Go;
			}
		}

		public bool IsNull(object obj)
		{
			return this.prov.IsNull(obj);
		}

		public bool NormalizeExpression(string source, out string normalized)
		{
			return this.prov.NormalizeExpression(source, out normalized);
		}

		/// <summary>
		/// Add and remove go straight to the inner provider, so the handler list lives there and
		/// not on this object; the other events below follow the same pattern.
		/// </summary>
		public event AddWithEncryption OnAddWithEncryption
		{
			add
			{
				this.prov.OnAddWithEncryption += value;
			}
			remove
			{
				this.prov.OnAddWithEncryption -= value;
			}
		}

		public event CompareExpressions OnCompareExpressions
		{
			add
			{
				this.prov.OnCompareExpressions += value;
			}
			remove
			{
				this.prov.OnCompareExpressions -= value;
			}
		}

		public event NormalizeExpression OnNormalizeExpression
		{
			add
			{
				this.prov.OnNormalizeExpression += value;
			}
			remove
			{
				this.prov.OnNormalizeExpression -= value;
			}
		}

		public event ParseBody OnParseBody
		{
			add
			{
				this.prov.OnParseBody += value;
			}
			remove
			{
				this.prov.OnParseBody -= value;
			}
		}

		public IScriptingOptions Options
		{
			get
			{
				return this.prov.Options;
			}
			set
			{
				this.prov.Options = value;
			}
		}

		public bool ParseBody(string source, out string header, out string body)
		{
			return this.prov.ParseBody(source, out header, out body);
		}

		/// <summary>
		/// Produces the script text for one top-level object's change. A non-empty parser comment
		/// from the inner provider takes priority and is returned as is; in that case no summary is
		/// built or recorded.
		/// </summary>
		public string ProcessSummary(ScriptActionType action, ISqlObject obj)
		{
			string comment = GetCommentForParser(obj);

			if (comment.Length > 0)
				return comment;

			comment = GetSummaryForObject(action, obj);

			// Summaries is optional; when set, each built summary is recorded before it is
			// formatted. The as-cast passes null when obj is not a SqlObject.
			if (Summaries != null)
				Summaries.Add(comment, action, obj as SqlObject);

			// Any trailing run of CR and LF characters is trimmed before Go is appended, so the
			// separator directly follows the printed comment. For example, "text\r\n" becomes
			// "text" followed by Go.
			string summaryText = GetPrintAndComment(comment);
			if (summaryText.Length > 0)
			{
				return string.Format(CultureInfo.CurrentCulture, "{0}{1}",
					summaryText.TrimEnd("\r\n".ToCharArray()),
					Go);
			}

			// An empty print-and-comment result gives an empty string with no Go appended.
			return "";
		}

		/// <summary>
		/// Works like the top-level overload but skips the parser-comment check, so the summary is
		/// always built, and recorded when Summaries is set.
		/// </summary>
		public string ProcessSummary(ScriptActionType action, ISqlSubObject obj)
		{
			string comment = GetSummaryForObject(action, obj);

			if (Summaries != null)
				Summaries.Add(comment, action, obj as SqlSubObject);

			string summaryText = GetPrintAndComment(comment);
			if (summaryText.Length > 0)
			{
				return string.Format(CultureInfo.CurrentCulture, "{0}{1}",
					summaryText.TrimEnd("\r\n".ToCharArray()),
					Go);
			}

			return "";
		}

		public event QualifyObjectNames QualifyObjectNames
		{
			add
			{
				this.prov.QualifyObjectNames += value;
			}
			remove
			{
				this.prov.QualifyObjectNames -= value;
			}
		}

		public string RemoveWrongCharchters(string inputString)
		{
			return this.prov.RemoveWrongCharchters(inputString);
		}


		public string SimpleHashOf(string source)
		{
			return this.prov.SimpleHashOf(source);
		}

		public string SqlQuoted(string name)
		{
			return this.prov.SqlQuoted(name);
		}

		public string SquareQuoted(string name)
		{
			return this.prov.SquareQuoted(name);
		}

		public ISummaryCollection Summaries
		{
			get
			{
				return this.prov.Summaries;
			}
			set
			{
				this.prov.Summaries = value;
			}
		}

		public string Tab
		{
			get
			{
				return this.prov.Tab;
			}
		}

		public event UnqualifyObjectNames UnqualifyObjectNames
		{
			add
			{
				this.prov.UnqualifyObjectNames += value;
			}
			remove
			{
				this.prov.UnqualifyObjectNames -= value;
			}
		}

		/// <summary>
		/// One inner provider is created with each instance, and every delegating member and event
		/// uses it. Options, the current user, summaries and handlers set through this object are
		/// therefore held there.
		/// </summary>
		private ScriptFormatProvider prov = new ScriptFormatProvider();

		/// <summary>
		/// ProcessSummary reads Length on this result, so it relies on an empty string, not null,
		/// when there is no parser comment.
		/// </summary>
		public string GetCommentForParser(ISqlObject obj)
		{
			return this.prov.GetCommentForParser(obj);
		}

		public void GetCommentForParser(StreamWriter script, ISqlObject obj)
		{
			this.prov.GetCommentForParser(script, obj);
		}

		public string GetScriptHeaderForObject(ISqlObject obj)
		{
			return this.prov.GetScriptHeaderForObject(obj);
		}

		/// <summary>
		/// Compares the class name with "Fulltext Index" ordinally, ignoring case. For example,
		/// "FULLTEXT INDEX" matches while "Fulltext Catalog" does not.
		/// </summary>
		public bool IsSubObjectWithoutName(ISqlSubObject obj)
		{
			if (String.Compare(obj.ObjectClassName, "Fulltext Index", StringComparison.OrdinalIgnoreCase) == 0)
				return true;
			return false;
		}
	}
}
