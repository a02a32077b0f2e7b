/*
 * A rule model object that holds a script condition, its SQL object type, severity, category,
 * per-version target flags and arguments, with attributes that lay the properties out in a
 * property grid. Assigning Condition compiles the script through the Controller before accepting
 * it and drops the cached Executor. Setting Category, ObjectType or SeverityValue calls
 * UpdateRules on both the incoming and the outgoing value. A rule is filled from a DsRulebase row
 * by LoadFromProject, written back by Save, and exported as an XML element by ToXmlNode. Outcomes
 * are reported through the PassCriteria and RaiseViolation events, or by Ignore, which throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using SelsaRen.Enforce.Source;
using SelsaRen.Enforce.SqlMetaData;
using SelsaRen.Enforce.ScriptingHost;
using System.ComponentModel;
using SelsaRen.Enforce.Engine.Properties;
using System.CodeDom.Compiler;

namespace SelsaRen.Enforce.Engine.Model
{
	[TypeConverter(typeof(PropertySorter))]
	public class EnforceRulePrincipal : ModelObject, IRuleProvider, ICloneable
	{
		public const int MAX_RULE_NAME_LENGHT = 64;

		#region Fields

		/// <summary>
		/// Backs ARGUMENTS, Arguments and the explicit IRuleProvider.Arguments, so all three read
		/// and write the same string.
		/// </summary>
		public string arguments = string.Empty;
		public string argDesc = string.Empty;
		protected Category category;
		protected string advice = String.Empty;
		protected string condition = String.Empty;
		protected DateTime created = DateTime.Now;
		protected string description = String.Empty;
		protected Guid guid = Guid.Empty;
		protected uint impact;
		/// <summary>
		/// Assigning this field directly skips the Owner.UpdateActiveRules call that the IsActive
		/// setter makes, so the cached active and inactive subsets can go stale.
		/// </summary>
		public bool isActive = false;
		protected bool isChecked = false;
		/// <summary>
		/// Persisted in rule_IsArguments as "true" or an empty string; on load, any non-empty value
		/// counts as true.
		/// </summary>
		protected bool isArgumets = false;
		protected string IDprefix = String.Empty;
		/// <summary>
		/// Once Condition is non-empty, the Language setter ignores any different value, so this
		/// only changes while the condition is empty.
		/// </summary>
		private ConditionLanguage language = ConditionLanguage.CSharp;
		protected DateTime lastUpdate = DateTime.Now;
		/// <summary>
		/// Each version flag defaults to true and every one is stored in the rule row. ToXmlNode
		/// writes only the sql7, sql2000, sql2005 and sql2008 flags.
		/// </summary>
		protected bool mssql2000 = true;
		protected bool mssql2005 = true;
		protected bool mssql2008 = true;
		protected bool mssql2008R2 = true;
		protected bool mssql2012 = true;
		protected bool mssql2014 = true;
		protected bool mssql2016 = true;
		protected bool mssql2017 = true;
		protected bool mssql2019 = true;
		protected bool mssql7 = true;
		protected SqlObjectType objectType;
		protected ResultsetItem result;

		/// <summary>
		/// Filled from rule_multi only when the object type scope is Multi. Save writes it back as
		/// space-separated integers.
		/// </summary>
		public List<SqlObjectTypeScope> MultiObjects = new List<SqlObjectTypeScope>();
		/// <summary>
		/// FixSQL reads and writes through this provider rather than through the result field.
		/// </summary>
		private IResultsetItemProvider resultsetItem;
		public SeverityModel severity;

		#endregion

		#region Constructors

		/// <summary>
		/// EnforceRulePrincipals.NewItem builds instances with this constructor and then sets
		/// Language.
		/// </summary>
		internal EnforceRulePrincipal()
		{

		}

		#endregion

		[Category(@"Basic")]
		[DefaultValue((String)null)]
		[Description("A way to classify rules using custom categories.")]
		[PropertyOrder(30)]
		public Category Category
		{
			get
			{
				return category;
			}

			// The incoming and the outgoing category are each passed to UpdateRules before the
			// field changes. A null on either side is skipped.
			set
			{
				if (value != null)
				{
					value.UpdateRules();
				}

				if (category != null)
				{
					category.UpdateRules();
				}

				category = value;
			}
		}

		/// <summary>
		/// Shortcut to the Controller singleton. The rule uses it for the rule base, the current
		/// resultset item and, through Controller.Instance, for compiling.
		/// </summary>
		protected Controller dc
		{
			get { return Controller.Instance; }
		}

		[Browsable(false)]
		[DefaultValue(false)]
		public IExecutor Executor { get; set; }

		public string IDPrefix
		{
			get
			{
				return IDprefix;
			}
			set
			{
				IDprefix = value;
			}
		}

        public bool IsChecked 
        {
            get
            {
                return isChecked;
            }
            set
            {
                isChecked = value;
            }
        }

		[Category(@"Basic")]
		[DefaultValue(ScriptLanguage.CSharp)]
		[Description("Condition languageBoolean condition (script) which is executed in order to evaluate MSSQL object.")]
		[PropertyOrder(45)]
		public ConditionLanguage Language
		{
			get
			{
				return language;
			}

			// Once a condition exists, a different language is silently ignored. For example, with
			// Condition "x > 0" compiled as CSharp, setting JScript leaves CSharp in place. To
			// switch languages, clear the condition first.
			set
			{
				if (value != language && Condition.Length > 0)
				{
					return;
				}

				language = value;
			}
		}

		public bool MSSQL2000
		{
			get
			{
				return mssql2000;
			}
			set
			{
				mssql2000 = value;
			}
		}

		public bool MSSQL2005
		{
			get
			{
				return mssql2005;
			}
			set
			{
				mssql2005 = value;
			}
		}

		public bool MSSQL2008
		{
			get
			{
				return mssql2008;
			}

			set
			{
				mssql2008 = value;
			}
		}

		public bool MSSQL2008R2
		{
			get
			{
				return mssql2008R2;
			}
			set
			{
				mssql2008R2 = value;
			}
		}

		public bool MSSQL2012
		{
			get => mssql2012;
			set => mssql2012 = value;
		}

		public bool MSSQL2014
		{
			get => mssql2014;
			set => mssql2014 = value;
		}

		public bool MSSQL2016
		{
			get => mssql2016;
			set => mssql2016 = value;
		}

		public bool MSSQL2017
		{
			get => mssql2017;
			set => mssql2017 = value;
		}

		public bool MSSQL2019
		{
			get => mssql2019;
			set => mssql2019 = value;
		}

		public bool MSSQL7
		{
			get
			{
				return mssql7;
			}
			set
			{
				mssql7 = value;
			}
		}

		public bool ISARGUMENTS
		{
			get
			{
				return isArgumets;
			}
			set
			{
				isArgumets = value;
			}
		}

		/// <summary>
		/// Same backing field as Arguments. The upper-case names are a second set of accessors over
		/// the same state.
		/// </summary>
		public string ARGUMENTS
		{
			get
			{
				return arguments;
			}
			set
			{
				arguments = value;
			}
		}

		public string ARGUMENTDESCRIPTION
		{
			get
			{
				return argDesc;
			}
			set
			{
				argDesc = value;
			}
		}

		public int ObjectsCount
		{
			get;
			set;
		}


		[Category(@"Basic")]
		[DisplayName("Object Type")]
		[Description("MSSQL object type checked by rule.")]
		[ReadOnly(true)]
		[PropertyOrder(20)]
		public SqlObjectType ObjectType
		{
			get
			{
				return objectType;
			}

			// Works like Category: UpdateRules is called on the new and the old object type before
			// the field is assigned.
			set
			{
				if (value != null)
				{
					value.UpdateRules();
				}

				if (objectType != null)
				{
					objectType.UpdateRules();
				}

				objectType = value;
			}
		}

		[Browsable(false)]
		public SqlObjectTypeScope ObjectTypeValue
		{
			// Requires ObjectType to be set. With a null ObjectType this throws
			// NullReferenceException, and so do SetCondition's compile path and IsServerRelated.
			get
			{
				return ObjectType.ObjectTypeValue;
			}
		}

		protected EnforceRulePrincipals Owner
		{
			// Always the controller's global Rules collection, not any filtered subset such as
			// ActiveRules that may also hold this rule.
			get { return Controller.Instance.Rules; }
		}

		[Category(@"Basic")]
		[DefaultValue((String)null)]
		[Description("Default degree of importance. Can be overwritten in conditions.")]
		[PropertyOrder(40)]
		public SeverityModel SeverityValue
		{
			get
			{
				return severity;
			}

			// Works like Category: the new and the old severity are both passed to UpdateRules
			// before the swap.
			set
			{
				SeverityModel newSeverity = value;

				if (newSeverity != null)
				{
					newSeverity.UpdateRules();
				}

				if (severity != null)
				{
					severity.UpdateRules();
				}

				severity = newSeverity;
			}
		}

		#region ICloneable Members

		public object Clone()
		{
			// The shallow copy shares the MultiObjects list and the event subscribers with the
			// original. An id of -1 makes Save look up a row other than the original's. The copy
			// gets a fresh GUID and current timestamps, and its Executor is cleared so it is
			// rebuilt for the copy.
			EnforceRulePrincipal clone = (EnforceRulePrincipal)this.MemberwiseClone();
			clone.id = -1;
			clone.guid = Guid.NewGuid();
			clone.Executor = null;
			clone.created = DateTime.Now;
			clone.lastUpdate = DateTime.Now;

			return clone;
		}

		#endregion


		#region Methods

        /// <summary>
        /// The parameterless PassCriteria passes this as the event sender.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public IRuledObjectBase ActiveObject
        {
            get;
            set;
        }

		[Category(@"Info")]
		[DefaultValue("")]
		[Description("Step(s) that need to be done in order to statisfy rule condition.")]
		[PropertyOrder(110)]
		public string Advice
		{
			get
			{
				return advice;
			}
			set
			{
				advice = value;
			}
		}

		public string Arguments
		{
			get
			{
				return arguments;
			}
			set
			{
				arguments = value;
			}
		}

		[Browsable(false)]
		public string CategoryName
		{
			// Returns an empty string, not null, when no category is assigned.
			get
			{
				if (this.Category == null)
				{
					return String.Empty;
				}

				return this.Category.Name;
			}
		}

		[Category(@"Basic")]
		[DefaultValue((String)null)]
		[Description("Boolean condition (script) which is executed in order to evaluate MSSQL object.")]
		[PropertyOrder(50)]
		public string Condition
		{
			get
			{
				return condition;
			}
			// Always compiles a non-empty value. Call SetCondition(value, false) to store a
			// condition without compiling it.
			set
			{
				this.SetCondition(value, true);
			}
		}

        [Category(@"Misc")]
        [DefaultValue("")]
        [ReadOnly(true)]
        [DisplayName("Date Created")]
		[Description("Date created.")]
		[PropertyOrder(250)]
		public DateTime DateCreated
		{
			get
			{
				return created;
			}
			// When Save adds a row that is not yet in the data set, it stores DateTime.Now and
			// ignores this value.
			set
			{
				created = value;
			}
		}

        [Category(@"Misc")]
        [DefaultValue("")]
        [ReadOnly(true)]
        [DisplayName("Date Updated")]
        [Description("Date when rule is updated last time.")]
		[PropertyOrder(260)]
		public DateTime DateUpdated
		{
			get
			{
				return lastUpdate;
			}
			set
			{
				lastUpdate = value;
			}
		}

		[Category(@"Info")]
		[DefaultValue("")]
		[Description("Description.")]
		[PropertyOrder(100)]
		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}

		[Browsable(false)]
		public string FixSQL
		{
			// Delegates to the resultsetItem provider, so a provider must be present or access
			// throws NullReferenceException.
			get
			{
				return resultsetItem.FixSQL;
			}
			set
			{
				resultsetItem.FixSQL = value;
			}
		}

		/// <summary>
		/// Read-only here. Clone replaces it, LoadFromProject creates one when the row has none,
		/// and Save assigns one while it is still empty.
		/// </summary>
		public Guid GUID
		{
			get
			{
				return guid;
			}
		}

		/// <summary>
		/// Never returns normally. It throws IgnoreException, and whoever runs the condition
		/// decides how to handle it.
		/// </summary>
		public void Ignore()
		{
			throw new IgnoreException();
		}

		[Category(@"Basic")]
		[DefaultValue((String)null)]
		[Description("Impact on result. Inherited from severity. Can be overriden here.")]
		[PropertyOrder(42)]
		public uint Impact
		{
			get
			{
				return impact;
			}
			// Save stores this as an int by casting, so values above int.MaxValue wrap to
			// negative. For example, 3000000000 becomes -1294967296.
			set
			{
				impact = value;
			}
		}

		[Description("If true, rule condition is evaluated.")]
		public bool IsActive
		{
			get
			{
				return isActive;
			}
			// Only a real change resets the owner's cached subsets. The reset happens before the
			// assignment, but the caches rebuild lazily on their next read, so they see the new
			// value.
			set
			{
				if (isActive != value)
				{
					Owner.UpdateActiveRules();
				}

				isActive = value;
			}
		}

		public void LogTrace(string anInfo)
		{
			// Writes to the controller's current resultset item, not to this rule's Result.
			dc.CurrentResultsetItem.LogTrace(anInfo);
		}

        public override string Name
		{
			get
			{
				return base.Name;
			}

            set
            {
                // Trimming first means "  Foo " is stored as "Foo". A null value throws
                // NullReferenceException here.
                value = value.Trim();

                if (value.Length == 0)
                {
                    throw new EnforceException("Rule name cannot be empty.", RunResultScope.Model);
                }

                // The key in the owner is changed before base.Name. If ChangeItemKey fails, for
                // any reason, the name stays as it was and the error is reported as "Invalid rule
                // name."
                if (Owner.Contains(this))
                {
                    try
                    {
                        Owner.ChangeItemKey(this, value);
                    }
                    catch 
                    {
                        throw new EnforceException("Invalid rule name.", RunResultScope.Model);
                    }
                }

                base.Name = value;
            }
		}

		/// <summary>
		/// Handlers receive the passing object as sender and an optional message as the event
		/// argument.
		/// </summary>
		public event EventHandler<string> OnPass;

		public void PassCriteria()
		{
			if (OnPass != null)
			{
				// Uses ActiveObject as the sender with a null message, so ActiveObject must be set
				// before the call to identify the object.
				OnPass(ActiveObject, null);
			}
		}

		public void PassCriteria(Object subObject)
		{
			if (OnPass != null)
			{
				OnPass(subObject, null);
			}
		}

		public void PassCriteria(Object subObject, string message)
		{
			if (OnPass != null)
			{
				OnPass(subObject, message);
			}
		}

		public event EventHandler<ViolateEventArgs> OnViolation;

		public void RaiseViolation()
		{
			// The sender is always the rule itself. The notes come from Result and are null when
			// no Result is set.
			if (OnViolation != null)
				OnViolation(this, new ViolateEventArgs(Result?.Notes));
		}

		/// <summary>
		/// The violation carries the message, or Result's notes when the message is empty.
		/// </summary>
		public void RaiseViolation(string message)
		{
			if (OnViolation != null)
				OnViolation(this, new ViolateEventArgs(String.IsNullOrEmpty(message) ? Result?.Notes : message));
		}

		public void RaiseViolation(Object subObject, string message)
		{
			if (OnViolation != null)
				OnViolation(this, new ViolateEventArgs(subObject, null, 0, String.IsNullOrEmpty(message) ? Result?.Notes : message));
		}

		public void RaiseViolation(Object subObject, Object context, int index, string message)
		{
			if (OnViolation != null)
				OnViolation(this, new ViolateEventArgs(subObject, context, index, String.IsNullOrEmpty(message) ? Result?.Notes : message));
		}

		public void Save()
		{
			// Goes through Save(DataSet), which calls Save(ds, true), so DateUpdated is refreshed.
			Save(dc.Rulebase);
		}

		[Browsable(false)]
		[DefaultValue(false)]
		public IResultsetItemProvider Result
		{
			get
			{
				return result;
			}

			set
			{
				// The cast means only a ResultsetItem, or null, can be assigned. Any other
				// IResultsetItemProvider throws InvalidCastException.
				result = (ResultsetItem)value;
			}
		}

		public ISeverityProvider Severity
		{
			get
			{
				// Exposes SeverityValue through the ISeverityProvider interface. The value can be
				// null when no severity is set.
				return SeverityValue;
			}
		}

		string IRuleProvider.Arguments
		{
			get
			{
				return ARGUMENTS;
			}
			set
			{
				ARGUMENTS = value;
			}
		}

		public void SetCondition(string newCondition, bool compile)
		{
			// A null condition throws here. Surrounding whitespace is removed before compiling and
			// storing.
			newCondition = newCondition.Trim();


			CompilerErrorCollection messages;
			// Compilation uses the current Language and ObjectTypeValue. Empty conditions are
			// never compiled. On failure only the first compiler error is raised, and the old
			// condition and Executor stay unchanged.
			if (compile && newCondition.Length > 0 &&
				!Controller.Instance.CanCompile(this, newCondition, Language, ObjectTypeValue, out messages))
			{
				throw new EnforceException(messages[0].ErrorText, RunResultScope.Compiler);
			}

			condition = newCondition;
			// Clearing the Executor forces it to be rebuilt, since it was built for the previous
			// condition.
			Executor = null;
		}

		/// <summary>
		/// It returns Name
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return Name;
		}

		public XmlNode ToXmlNode(XmlDocument xmlDoc)
		{
			// Impact, advice, arguments and the multi-object list are not written. The attribute
			// order is fixed by the Append calls below.
			XmlElement ruleNode = xmlDoc.CreateElement("rule");
			XmlAttribute attrID = xmlDoc.CreateAttribute("id");
			XmlAttribute attrGUID = xmlDoc.CreateAttribute("guid");
			XmlAttribute attrName = xmlDoc.CreateAttribute("name");
			XmlAttribute attrCategory = xmlDoc.CreateAttribute("category");
			XmlAttribute attrSeverity = xmlDoc.CreateAttribute("severity");
			XmlAttribute attrCondition = xmlDoc.CreateAttribute("condition");
			XmlAttribute attrDescription = xmlDoc.CreateAttribute("description");
			XmlAttribute attrLanguage = xmlDoc.CreateAttribute("language");
			XmlAttribute attrDateCreated = xmlDoc.CreateAttribute("date_created");
			XmlAttribute attrDateUpdated = xmlDoc.CreateAttribute("date_updated");
			XmlAttribute attrMultiObject = xmlDoc.CreateAttribute("sql7");

			attrID.Value = this.ID.ToString();
			attrGUID.Value = this.GUID.ToString();
			attrName.Value = this.Name;
			// A missing category or severity is written as the literal text "null".
			attrCategory.Value = this.Category == null ? "null" : this.Category.Name;
			attrSeverity.Value = this.SeverityValue == null ? "null" : this.SeverityValue.Name;
			attrCondition.Value = this.Condition;
			attrDescription.Value = this.Description;
			attrLanguage.Value = this.Language.ToString();
			// Dates use DateTime.ToString with the current culture's format.
			attrDateCreated.Value = this.DateCreated.ToString();
			attrDateUpdated.Value = this.DateUpdated.ToString();
			attrMultiObject.Value = this.MSSQL7.ToString();
			XmlAttribute attrMSSQL2000 = xmlDoc.CreateAttribute("sql2000");
			XmlAttribute attrMSSQL2005 = xmlDoc.CreateAttribute("sql2005");
			XmlAttribute attrMSSQL2008 = xmlDoc.CreateAttribute("sql2008");

			attrMSSQL2000.Value = this.MSSQL2000.ToString();
			attrMSSQL2005.Value = this.MSSQL2005.ToString();
			attrMSSQL2008.Value = this.MSSQL2008.ToString();
			ruleNode.Attributes.Append(attrID);
			ruleNode.Attributes.Append(attrGUID);
			ruleNode.Attributes.Append(attrName);
			ruleNode.Attributes.Append(attrCategory);
			ruleNode.Attributes.Append(attrSeverity);
			ruleNode.Attributes.Append(attrCondition);
			ruleNode.Attributes.Append(attrDescription);
			ruleNode.Attributes.Append(attrLanguage);
			ruleNode.Attributes.Append(attrDateCreated);
			ruleNode.Attributes.Append(attrDateUpdated);
			ruleNode.Attributes.Append(attrMultiObject);
			ruleNode.Attributes.Append(attrMSSQL2000);
			ruleNode.Attributes.Append(attrMSSQL2005);
			ruleNode.Attributes.Append(attrMSSQL2008);
			return ruleNode;
		}

		#endregion


		/// <summary>
		/// Rules are loaded through LoadFromProject, which needs the project's severities,
		/// categories and object types.
		/// </summary>
		internal override void Load(DataRow row)
		{
      
		}

		/// <summary>
		/// Expects a DsRulebase.RuleRow; any other row type leaves ruleRow null and throws. Fields
		/// are assigned directly, bypassing the setters, so no UpdateRules calls, no compiling and
		/// no cache reset happen here. The collection's LoadFromProject makes those UpdateRules
		/// calls after adding the rule.
		/// </summary>
		internal void LoadFromProject(DataRow row, EnforceProject project)
		{
			Severities severities = project.Severities;
			Categories categories = project.Categories;
			SqlObjectTypes objTypes = project.ObjectTypes;
			DsRulebase.RuleRow ruleRow = row as DsRulebase.RuleRow;

			this.id = ruleRow.rule_id;
			this.IDprefix = ruleRow.rule_idprefix;
			// A row with no GUID gets a fresh one, which Save then persists.
			this.guid = ruleRow.Isrule_guidNull() ? Guid.NewGuid() : ruleRow.rule_guid;
			this.name = ruleRow.rule_name;

			// Set SQL Object type
            this.objectType = ruleRow.Isrule_objtypeNull() ? null : objTypes.GetByID(ruleRow.rule_objtype);
            if (this.objectType != null && this.objectType.ObjectTypeValue == SqlObjectTypeScope.Multi)
            {
                
                    // Each word of rule_multi is converted to a scope and appended. For example,
                    // "3 7 " adds scopes 3 and 7.
                    ruleRow.rule_multi.ForEachWord(x =>
                    {
                        this.MultiObjects.Add((SqlObjectTypeScope)x.ToInt().Value);
                    });
                

            }

			// Checked after the Multi branch, so an unresolved object type skips that branch and
			// fails here. Object type, severity and category are resolved in that order, and the
			// first one missing stops the load.
			if (objectType == null)
			{
				throw new ApplicationException(String.Format("Object Type for rule {0} '{1}' cannot be resolved.", id, name));
			}

			// Set severity
			this.severity = ruleRow.Isrule_severityNull() ? null : severities.GetByID(ruleRow.rule_severity);
			if (severity == null)
			{
				throw new ApplicationException(String.Format("Severity for rule {0} '{1}' cannot be resolved.", id, name));
			}
			this.impact = (uint)ruleRow.rule_impact;


			// Set category
			this.category = ruleRow.Isrule_categoryNull() ? null : categories.GetByID(ruleRow.rule_category);
			if (category == null)
			{
				throw new ApplicationException(String.Format("Category for rule {0} '{1}' cannot be resolved.", id, name));
			}

			this.isActive = ruleRow.rule_active;
			this.description = ruleRow.rule_desc;
			this.advice = ruleRow.rule_advice;
			this.condition = ruleRow.rule_script;
			// A stored 0 loads as JScript and any other value loads as CSharp.
			this.language = (ConditionLanguage)((ruleRow.rule_script_lang == 0) ? ScriptLanguage.JScript : ScriptLanguage.CSharp);
			this.created = ruleRow.Isrule_date_createdNull() ? DateTime.Now : ruleRow.rule_date_created;
			this.lastUpdate = ruleRow.Isrule_date_updatedNull() ? DateTime.Now : ruleRow.rule_date_updated;       

			this.mssql7 = ruleRow.rule_sql7;
			this.mssql2000 = ruleRow.rule_sql2000;
			this.mssql2005 = ruleRow.rule_sql2005;
			this.mssql2008 = ruleRow.rule_sql2008;
			this.mssql2008R2 = ruleRow.rule_sql2008R2;
			this.mssql2012 = ruleRow.rule_sql2012;
			this.mssql2014 = ruleRow.rule_sql2014;
			this.mssql2016 = ruleRow.rule_sql2016;
			this.mssql2017 = ruleRow.rule_sql2017;
			this.mssql2019 = ruleRow.rule_sql2019;
			this.arguments = ruleRow.rule_Arguments;
			this.isArgumets = !string.IsNullOrEmpty(ruleRow.rule_IsArguments);
			this.argDesc= ruleRow.rule_ArgDescription;
		}


		internal override void Save(DataSet ds)
		{
			Save(ds, true);
		}

		/// <summary>
		/// Finds the existing row by ID or creates a new detached row. The row is added to the
		/// table only at the end, and only if it is still detached.
		/// </summary>
		internal void Save(DataSet ds, bool updateTime)
		{
			DsRulebase dsRulebase = (DsRulebase)ds;
			bool isNew = false;
			DsRulebase.RuleRow ruleRow = dsRulebase.Rule.FindByrule_id(this.ID);

			if (ruleRow == null)
			{
				isNew = true;
				ruleRow = dsRulebase.Rule.NewRuleRow();
			}

			// The GUID is assigned lazily, so a rule keeps the same GUID from its first save
			// onward.
			if (guid == Guid.Empty)
			{
				guid = Guid.NewGuid();
			}

			ruleRow.rule_guid = this.guid;
			ruleRow.rule_name = this.Name;
			ruleRow.rule_idprefix = this.IDPrefix;

			if (ObjectType != null)
			{
                ruleRow.rule_objtype = ObjectType.ID;
			}
			else
			{
				ruleRow.Setrule_objtypeNull();
			}

            // Rebuilt on every save. For example, MultiObjects [3, 7] becomes "3 7 " with a
            // trailing space.
            ruleRow.rule_multi = string.Empty;
            if (MultiObjects.Count > 0)
            {
                MultiObjects.ForEach(o=> { ruleRow.rule_multi += ((int)o).ToString() +" ";});
            }

			if (this.Category != null)
			{
				ruleRow.rule_category = this.Category.ID;
			}
			else
			{
				ruleRow.Setrule_categoryNull();
			}

			if (SeverityValue != null)
			{
				ruleRow.rule_severity = SeverityValue.ID;
			}
			else
			{
				ruleRow.Setrule_severityNull();
			}
			ruleRow.rule_impact = (int)this.Impact;

			ruleRow.rule_active = this.IsActive;
			ruleRow.rule_desc = this.Description;
			ruleRow.rule_advice = this.Advice;
			ruleRow.rule_script = this.Condition;
			ruleRow.rule_script_lang = (int)Language;
			ruleRow.rule_date_created = isNew ? DateTime.Now : this.DateCreated;

			// Passing false keeps the stored DateUpdated, for saves that should not mark the rule
			// as changed.
			if (updateTime)
			{
				lastUpdate = DateTime.Now;
			}

			ruleRow.rule_date_updated = lastUpdate;

			ruleRow.rule_sql7 = mssql7;
			ruleRow.rule_sql2000 = mssql2000;
			ruleRow.rule_sql2005 = mssql2005;
			ruleRow.rule_sql2008 = mssql2008;
			ruleRow.rule_sql2008R2 = mssql2008R2;
			ruleRow.rule_sql2012 = mssql2012;
			ruleRow.rule_sql2014 = mssql2014;
			ruleRow.rule_sql2016 = mssql2016;
			ruleRow.rule_sql2017= mssql2017;
			ruleRow.rule_sql2019= mssql2019;

			ruleRow.rule_Arguments= arguments;
			ruleRow.rule_IsArguments = isArgumets?"true":"";
			ruleRow.rule_ArgDescription = argDesc;


			if (ruleRow.HasErrors)
			{
				throw new Exception("Error while saving rule '" + this.name + "'");
			}

			// A newly added row gets its id from the data set, and that id becomes the rule's id.
			if (ruleRow.RowState == DataRowState.Detached)
			{
				dsRulebase.Rule.AddRuleRow(ruleRow);
				this.id = ruleRow.rule_id;
			}
		}

		public bool IsServerRelated()
		{
			// True only for the Server, Credential, Endpoint, Login, ServerDdlTrigger and
			// ServerRole scopes; every other scope gives false.
			if (ObjectTypeValue != SqlObjectTypeScope.Server
			 && ObjectTypeValue != SqlObjectTypeScope.Credential
			 && ObjectTypeValue != SqlObjectTypeScope.Endpoint
			 && ObjectTypeValue != SqlObjectTypeScope.Login
			 && ObjectTypeValue != SqlObjectTypeScope.ServerDdlTrigger
			 && ObjectTypeValue != SqlObjectTypeScope.ServerRole)
			{
				return false;
			}

			return true;
		}



		/// <summary>
		/// Unlike Clone, this keeps the id, GUID and dates. Only the Executor is cleared, and the
		/// MultiObjects list and event subscribers are shared with the original.
		/// </summary>
		public object MultiClone()
		{
			EnforceRulePrincipal clone = (EnforceRulePrincipal)this.MemberwiseClone();
			clone.Executor = null;


			return clone;

		}
	}
}
