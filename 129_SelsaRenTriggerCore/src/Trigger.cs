/*
 * Wraps one SqlTrigger from the scripting layer and exposes its state, mostly reading live from
 * that object. It can be a table trigger or a database-level DDL trigger, chosen at construction.
 * The trigger's script comes from GetScript, and SQLStringForTrigger builds the statement that
 * enables or disables it.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Trigger.Core
{
	/// <summary>
	/// This class repsents audit trigger. SQLTrigger is the instance of a 
	/// <see cref="Trigger"/> class.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class Trigger : SQLObject, IObjectKey
	{
		#region Fields
		
		/// <summary>
		/// Holds the text from the latest ScriptCreate call; it is refilled on every GetScript.
		/// </summary>
		private string script = string.Empty;
		/// <summary>
		/// A selection flag held only here and never sent to the underlying trigger.
		/// </summary>
		private bool check = false;
        private bool m_isDdl;
		/// <summary>
		/// Captured at construction, only for table triggers; for DDL triggers both stay unset.
		/// </summary>
		private string tableName, tableOwner;
		private SqlTrigger trigger;

		#endregion
		#region Class Specific
		#region Constructor
		
        /// <summary>
        /// Initializes a new <see cref="Trigger"/>
        /// </summary>
        /// <param name="trigger"><see cref="SqlTrigger"/> to initialize</param>
        /// <param name="isDdl">Gets or sets if the AA is on server level</param>
        public Trigger(SqlTrigger trigger, bool isDdl = false)
            : base(trigger)
		{
            this.trigger = trigger;
            SqlObject parent = trigger.Parent;
            // DDL triggers are not read for a parent table name or owner.
            if(!isDdl)
            {
                tableName = parent.Name;
                tableOwner = parent.Owner;
            }
            m_isDdl = isDdl;
		}
		
		#endregion
		#region Properties
		[Intellisence]
		public bool AnsiNULLsStatus
		{
			get 
			{ 
				return this.trigger.IsAnsiNullsOn; 
			}
		}

        [Intellisence]
        public string CreatedDate
		{
			get { return trigger.CreateDate.ToString(); }
		}

		[Intellisence]
		public bool Enabled
		{
			get 
			{ 
				return EnabledState;
			}
			set 
			{
				EnabledState = value;
			}
		}

        /// <summary>
        /// The underlying trigger is written only when the value actually changes.
        /// </summary>
        public bool EnabledState
        {
            get { return trigger.IsEnabled; }
            set
            {
                if (trigger.IsEnabled != value)
                    trigger.IsEnabled = value;
            }
        }

		[Intellisence]
		public bool IsDelete
		{
			get { return trigger.IsDelete; }
		}

		[Intellisence]
		public bool IsInsert
		{
			get { return trigger.IsInsert; }
		}
		[Intellisence]
		public bool IsUpdate
		{
			get { return trigger.IsUpdate; }
		}

		[Intellisence]
		public string Name
		{
			get { return trigger.Name; }
		}

		[Intellisence]
		public string Owner
		{
			get { return trigger.Owner; }
		}

		[Intellisence]
		public string ParentName
		{
			get { return trigger.Parent.Name; }
		}

		[Intellisence]
		public string ParentOwner
		{
			get { return trigger.Parent.Owner; }
		}

		[Intellisence]
		public bool QuotedIdentifierStatus
		{
			get { return this.trigger.IsQuotedIdentifierOn; }
		}

		[Intellisence]
		public string Script
		{
			get {return this.GetScript(); }
		}

		[Intellisence]
		public string Text
		{
			get { return this.Script; }
		}

		[Intellisence]
		public int TypeOfTrigger
		{
			// Always 0, whatever kind of trigger this is.
			get { return 0; }
		}
        
		public bool Checked
		{
			get { return check; }
			set {check = value; }
		}
        
		public string FullName
		{
			get { return trigger.QualifiedName; }
		}

        public string Key
        {
            get { return trigger.Key; }
        }

        public bool IsDDLTrigger
        {
            get { return m_isDdl; }
        }

		#endregion Properties
		#region Methods

		public override string GetScript ()
		{
            // ScriptCreate fills the field through the out argument, so each call replaces the
            // cached text.
            trigger.ScriptCreate(out script);
		    return script;
        }

		/// <summary>
		/// Example: for a table trigger with Enable false, the result is "ALTER TABLE " + parent
		/// qualified name + " DISABLE TRIGGER [name]" and a newline. A failed validation gives an
		/// empty string. DDL triggers give " ENABLE TRIGGER [name] ON DATABASE" instead.
		/// </summary>
		public string SQLStringForTrigger(bool Enable)
        {
            var sqlString =  new StringBuilder();

            if (!IsDDLTrigger)
            {
                if (ValidateTriggerInformation())
                {
                    sqlString.Append("ALTER TABLE ");
                    sqlString.Append(trigger.Parent.QualifiedName); 
                    sqlString.Append(Enable ? " ENABLE " : " DISABLE ");
                    sqlString.Append("TRIGGER [");
                    sqlString.Append(trigger.Name);
                    sqlString.Append("]");
                    sqlString.Append(Environment.NewLine);
                }
            }
            else
            {
                sqlString.Append(Enable ? " ENABLE " : " DISABLE ");
                sqlString.Append("TRIGGER [");
                sqlString.Append(trigger.Name);
                sqlString.Append("]");
                sqlString.Append(" ON DATABASE");
                sqlString.Append(Environment.NewLine);
            }
            return sqlString.ToString();
		}
		
		
		private bool ValidateTriggerInformation() 
		{
			// The non-short-circuit "|" evaluates all four checks; the method returns false if any
			// of the names is empty.
			if (this.Name == string.Empty | tableName == string.Empty | tableOwner == string.Empty | this.Owner == string.Empty) return false;
			return true;
		}
        #endregion
        #endregion
    }
}
