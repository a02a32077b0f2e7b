using System.Globalization;
using System.IO;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// A DML trigger: its body creates it; after that its disabled state and its firing order
	/// (sp_settriggerorder) are scripted.
	/// </summary>
	public class SqlTrigger : SqlCommentedObject
	{
		private SqlObject parent;
		private int parentId;
		private string parentName = string.Empty;
		private string parentQualifiedName = string.Empty;
		private bool isDisabled;
		private bool isEnabled = true;

		/// <summary>
		/// Format of one firing order statement: {0} trigger name as a literal, {1} First, Last or
		/// None, {2} the statement type.
		/// </summary>
		protected string ScriptEventOrder = "sp_settriggerorder @triggername= {0}, @order='{1}', @stmttype='{2}'";

		internal SqlTrigger()
		{
			this.objectClass = SqlObjClass.Trigger;
			InitOrder();
		}

		public override string ObjectClassName
		{
			get { return "Trigger"; }
		}

		public SqlObject Parent
		{
			get { return parent; }
			set
			{
				parent = value;
				if (value != null)
				{
					parentId = value.Id;
					parentName = value.Name;
					parentQualifiedName = value.QualifiedName;
				}
			}
		}

		[XmlSerializableAttribute]
		public int ParentId
		{
			get { return parentId; }
			set { parentId = value; }
		}

		[XmlSerializableAttribute]
		public string ParentName
		{
			get { return parentName; }
			set { parentName = value ?? string.Empty; }
		}

		[XmlSerializableAttribute]
		public string ParentQualifiedName
		{
			get { return parent != null ? parent.QualifiedName : parentQualifiedName; }
			set { parentQualifiedName = value ?? string.Empty; }
		}

		[XmlSerializableAttribute]
		public bool IsDisabled
		{
			get { return isDisabled; }
			set { isDisabled = value; }
		}

		[XmlSerializableAttribute]
		public bool IsEnabled
		{
			get { return isEnabled; }
			set { isEnabled = value; }
		}

		[XmlSerializableAttribute]
		public bool IsInsteadOfTrigger { get; set; }
		[XmlSerializableAttribute]
		public bool IsNotForReplication { get; set; }
		[XmlSerializableAttribute]
		public bool IsInsert { get; set; }
		[XmlSerializableAttribute]
		public bool IsUpdate { get; set; }
		[XmlSerializableAttribute]
		public bool IsDelete { get; set; }
		[XmlSerializableAttribute]
		public bool IsFirstInsert { get; set; }
		[XmlSerializableAttribute]
		public bool IsFirstUpdate { get; set; }
		[XmlSerializableAttribute]
		public bool IsFirstDelete { get; set; }
		[XmlSerializableAttribute]
		public bool IsLastInsert { get; set; }
		[XmlSerializableAttribute]
		public bool IsLastUpdate { get; set; }
		[XmlSerializableAttribute]
		public bool IsLastDelete { get; set; }

		/// <summary>
		/// DISABLE for a disabled trigger, ENABLE otherwise.
		/// </summary>
		public string TriggerState
		{
			get { return IsDisabled ? "DISABLE" : "ENABLE"; }
		}

		protected void GetDisabledComment(StreamWriter script)
		{
			script.Write(Formater.ProcessSummary(IsDisabled ? ScriptActionType.Disable : ScriptActionType.Enable, this));
		}

		protected void ScriptOrderStmt(StreamWriter script, string order, string eventName)
		{
			script.Write(string.Format(CultureInfo.InvariantCulture, ScriptEventOrder, Formater.SqlQuoted(QualifiedName), order, eventName));
			script.Write(Formater.Delimiter);
		}

		public override bool ScriptCreate(StreamWriter script)
		{
			if (!base.ScriptCreate(script))
				return false;
			if (StopScriptSystemObject || Formater.Options.DontScriptTriggersAndProcedures)
				return true;
			ScriptDisabledState(script, false);
			ScriptTriggerOrder(script, false, null);
			return true;
		}

		/// <summary>
		/// Legacy form: ALTER TABLE parent DISABLE TRIGGER name. An enabled trigger is scripted only
		/// when enforceEnable is set.
		/// </summary>
		public virtual bool ScriptDisabledState(StreamWriter script, bool enforceEnable)
		{
			if (Formater.Options.IgnoreEnabledState && !Formater.Options.IgnoreOptions)
				return true;
			if (string.IsNullOrEmpty(ParentQualifiedName))
				return true;
			if (IsDisabled || enforceEnable)
			{
				GetDisabledComment(script);
				script.Write("ALTER TABLE {0} {1} TRIGGER {2}", ParentQualifiedName, TriggerState, QualifiedName);
				script.Write(Formater.Delimiter);
				script.Flush();
			}
			return true;
		}

		/// <summary>
		/// Writes First and Last for each statement type this trigger holds; with enforceNone, a
		/// statement type that obj holds First or Last and this trigger does not is reset to None.
		/// </summary>
		public virtual void ScriptTriggerOrder(StreamWriter script, bool enforceNone, SqlTrigger obj)
		{
			if (Formater.Options.IgnoreDmlTriggersOrder || IsInsteadOfTrigger)
				return;
			if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2000 && IsScriptForSQLServer)
				return;
			ScriptEventOrderOf(script, "INSERT", IsFirstInsert, IsLastInsert, enforceNone && obj != null && (obj.IsFirstInsert || obj.IsLastInsert));
			ScriptEventOrderOf(script, "UPDATE", IsFirstUpdate, IsLastUpdate, enforceNone && obj != null && (obj.IsFirstUpdate || obj.IsLastUpdate));
			ScriptEventOrderOf(script, "DELETE", IsFirstDelete, IsLastDelete, enforceNone && obj != null && (obj.IsFirstDelete || obj.IsLastDelete));
			script.Flush();
		}

		private void ScriptEventOrderOf(StreamWriter script, string eventName, bool isFirst, bool isLast, bool resetToNone)
		{
			if (isFirst)
				ScriptOrderStmt(script, "First", eventName);
			else if (isLast)
				ScriptOrderStmt(script, "Last", eventName);
			else if (resetToNone)
				ScriptOrderStmt(script, "None", eventName);
		}
	}
}
