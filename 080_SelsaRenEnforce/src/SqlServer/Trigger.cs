/*
 * Wraps the triggers of a table or view. TriggerCollection has one constructor per parent type,
 * reading ScripterTable.Triggers or ScripterView.Triggers and wrapping every entry. A Trigger
 * answers event flags, SET options, dates and CLR details from its Sql2005Trigger record. Order,
 * execution context, text and other settings come from an SMO trigger found by name on the
 * parent's SMO object and cached. Properties that need a 2005 or later server return a fixed
 * default on older servers without touching SMO.
 */
using System;
using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;
using IScriptable = SelsaRen.Enforce.SqlMetaData.IScriptable;
using SqlObject = SelsaRen.Common.Scripting.SqlObject;

namespace SelsaRen.Enforce.SqlServer
{
    public sealed class TriggerCollection : SqlObjectsBase<Trigger>
    {
        internal TriggerCollection(Table table)
        {
            Parent = table;
            foreach (Sql2005Trigger t in table.ScripterTable.Triggers)
            {
                Add(new Trigger(t, table));
            }
        }

        internal TriggerCollection(View v)
        {
            Parent = v;
            foreach (Sql2005Trigger t in v.ScripterView.Triggers)
            {
                Add(new Trigger(t, v));
            }
        }

        /// <summary>
        /// Typed as RuledObjectBase so the same property can hold either a table or a view.
        /// </summary>
        public RuledObjectBase Parent { get; private set; }
        /// <summary>
        /// Set only by callers; the constructors leave it null.
        /// </summary>
        public Trigger ActiveTrigger { get; set; }
    }

    public sealed class Trigger : DatabaseSubObject, IScriptable
    {
        internal Trigger(Sql2005Trigger scripterTrigger, TableViewBase aParent)
            : base(aParent.Database, scripterTrigger)
        {
            Parent = aParent;
            ScripterTrigger = scripterTrigger;
        }

        /// <summary>
        /// Keeps the Sql2005Trigger with its concrete type, hiding the inherited member of the same
        /// name.
        /// </summary>
        internal new Sql2005Trigger ScripterTrigger { get; private set; }


        public bool AnsiNullsStatus
        {
            get { return ScripterTrigger.IsAnsiNullsOn; }
        }

        public string AssemblyName
        {
            get
            {
                // CLR triggers carry assembly, class and method names; for any other trigger,
                // AssemblyName, ClassName and MethodName return an empty string.
                if (ScripterTrigger is Sql2005CLRTrigger)
                {
                    return ((Sql2005CLRTrigger) ScripterTrigger).AssemblyName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string ClassName
        {
            get
            {
                if (ScripterTrigger is Sql2005CLRTrigger)
                {
                    return ((Sql2005CLRTrigger) ScripterTrigger).AssemblyClass;
                }
                return string.Empty;
            }
        }


        public DateTime CreateDate
        {
            get { return ScripterTrigger.CreateDate; }
        }

        public DateTime DateLastModified
        {
            get
            {
                // Parent.Parent.Parent walks from the table or view up to the object holding the
                // version flag; before 2005 the date is DateTime.MinValue.
                if (Parent.Parent.Parent.IsSql2005OrGreater == false)
                {
                    return DateTime.MinValue;
                }
                return SmoTrigger.DateLastModified;
            }
        }


        public bool Delete
        {
            get { return ScripterTrigger.IsDelete; }
        }

        public TriggerExecOrder DeleteOrder
        {
            get
            {
                // SMO's order value is cast numerically into TriggerExecOrder, so the two enums
                // must share underlying values; InsertOrder and UpdateOrder do the same.
                return (SqlMetaData.TriggerExecOrder)SmoTrigger.DeleteOrder;
            }
        }


        public ExecutionContext ExecutionContext
        {
            get
            {
                if (Parent.Parent.Parent.IsSql2005OrGreater == false)
                {
                    // Before 2005 the context is reported as Caller and the principal as an empty
                    // string.
                    return ExecutionContext.Caller;
                }
                return (ExecutionContext)SmoTrigger.ExecutionContext;
            }
        }


        public string ExecutionContextPrincipal
        {
            get
            {
                if (Parent.Parent.Parent.IsSql2005OrGreater == false)
                {
                    return string.Empty;
                }
                return SmoTrigger.ExecutionContextPrincipal;
            }
        }


        public ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                if (extendedProperties == null)
                {
                    // Unlike on tables and users, the collection here is built from the Trigger
                    // wrapper itself.
                    extendedProperties = new ExtendedPropertyCollection(this);
                }
                return extendedProperties;
            }
        }

        ExtendedPropertyCollection extendedProperties;


        public int ID
        {
            get { return ScripterTrigger.Id; }
        }

        public ImplementationType ImplementationType
        {
            get
            {
                return (SqlMetaData.ImplementationType)SmoTrigger.ImplementationType;
            }
        }

        public bool Insert
        {
            get { return ScripterTrigger.IsInsert; }
        }

        public TriggerExecOrder InsertOrder
        {
            get
            {
                return (SqlMetaData.TriggerExecOrder)SmoTrigger.InsertOrder;
            }
        }


        public bool InsteadOf
        {
            get { return ScripterTrigger.IsInsteadOfTrigger; }
        }

        public bool IsEnabled
        {
            get { return ScripterTrigger.IsEnabled; }
        }

        public bool IsEncrypted
        {
            get { return ScripterTrigger.IsEncripted; }
        }

        public bool IsSystemObject
        {
            get { return ScripterTrigger.IsSystemObject; }
        }

        public string MethodName
        {
            get
            {
                if (ScripterTrigger is Sql2005CLRTrigger)
                {
                    return ((Sql2005CLRTrigger) ScripterTrigger).AssemblyMethod;
                }
                return string.Empty;
            }
        }

        public bool NotForReplication
        {
            get
            {
                return SmoTrigger.NotForReplication;
            }
        }


        public TableViewBase Parent { get; private set; }

        protected override RuledObjectBase ParentSqlObject
        {
            get { return Parent; }
        }

        public bool QuotedIdentifierStatus
        {
            get { return ScripterTrigger.IsQuotedIdentifierOn; }
        }

        internal Microsoft.SqlServer.Management.Smo.Trigger SmoTrigger
        {
            get
            {
                if (smoTrigger == null)
                {
                    // A Table parent is searched through SmoTable and anything else through
                    // SmoView after a cast to View. The lookup is by trigger name within that
                    // parent, and the result is cached in smoTrigger.
                    if (Parent is Table)
                        smoTrigger = ((Table) Parent).SmoTable.Triggers[ScripterTrigger.Name];
                    else
                        smoTrigger = ((View) Parent).SmoView.Triggers[ScripterTrigger.Name];
                }
                return smoTrigger;
            }
        }

        Microsoft.SqlServer.Management.Smo.Trigger smoTrigger;

        public override SqlObjectTypeScope SqlObjectType
        {
            get { return SqlObjectTypeScope.Trigger; }
        }

        public string TextBody
        {
            get
            {
                // TextBody, TextHeader and TextMode all read SMO, so the first of them to be used
                // forces the trigger lookup.
                return SmoTrigger.TextBody;
            }
        }

        public string TextHeader
        {
            get
            {
                return SmoTrigger.TextHeader;
            }
        }
        public bool TextMode
        {
            get
            {
                return SmoTrigger.TextMode;
            }
        }


        public bool Update
        {
            get { return ScripterTrigger.IsUpdate; }
        }



        public TriggerExecOrder UpdateOrder
        {
            get
            {
                return (SqlMetaData.TriggerExecOrder)SmoTrigger.UpdateOrder;
            }
        }

        public string Script()
        {
            // Unlike the other wrappers, the script comes from RuledObjectBase.GetDdlScript
            // instead of a direct ScriptCreate call.
            return RuledObjectBase.GetDdlScript(ScripterTrigger);
        }
    }
}
