/*
 * Scripts a database-scoped DDL trigger: creation through the base trigger logic, ALTER
 * AUTHORIZATION to its owning principal, ENABLE/DISABLE and DROP statements ending in ON DATABASE,
 * and First/Last/None ordering. Its event types are stored and loaded from XML the same way as the
 * CLR DML trigger's. Pre-2005 levels are skipped only when the target is SQL Server, so other
 * targets (IsScriptForAzure) still get output.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace SelsaRen.Common.Scripting;

public class Sql2005DDLTrigger : SqlTrigger, ISql2005ServerScopedObject, ISql2005Object, ISqlObject, IScriptableObject, IXmlSerializable, ISql2005TriggerWithEvents
{
	private ISql2005DatabasePrincipal m_owningPrincipal;
	private readonly ColumnsCollection m_eventTypes = new ColumnsCollection();
	/// <summary>
	/// -1 is the default before a principal id is loaded.
	/// </summary>
	private int m_principalId = -1;
	internal  Sql2005DDLTrigger()
	{
		// The order statement is a format with placeholders for the trigger name, the order value
		// ("First", "Last" or "None") and the event type. The namespace is fixed to DATABASE for
		// database-level triggers.
		ScriptEventOrder = "sp_settriggerorder @triggername= {0}, @order='{1}', @stmttype='{2}', @namespace = 'DATABASE'";
		EventTypes.OnAddToCollection2 += AddToEventTypes;
		objectClass = SqlObjClass.DDLTrigger;
		InitOrder();
	}
	[XmlSerializableAttribute]
	public int PrincipalId
	{
		get
		{
			return m_principalId;
		}
		set
		{
			m_principalId = value;
		}
	}
	public ISql2005DatabasePrincipal OwningPrincipal
	{
		get
		{
			return m_owningPrincipal;
		}
		set
		{
			m_owningPrincipal = value;
		}
	}
	/// <summary>
	/// Empty when no principal is attached.
	/// </summary>
	public string OwningPrincipalName
	{
		get
		{
			if (OwningPrincipal != null)
			{
				return OwningPrincipal.Name;
			}
			return string.Empty;
		}
	}
	[XmlSerializableMember]
	public ColumnsCollection EventTypes => m_eventTypes;
	/// <summary>
	/// The getter prefers the principal's name. The setter writes only the base value, which is
	/// returned only while OwningPrincipal is null.
	/// </summary>
	public override string Owner
	{
		get
		{
			if (OwningPrincipal != null)
			{
				return OwningPrincipal.Name;
			}
			return base.Owner;
		}
		set
		{
			base.Owner = value;
		}
	}
	/// <summary>
	/// DDL triggers are not schema-scoped, so the name is bracket-quoted without a schema prefix.
	/// </summary>
	public override string QualifiedName => Formater.SquareQuoted(Name);
	public override SqlObjClass ObjectClass => SqlObjClass.DDLTrigger;
	public override string ObjectClassName => "Trigger";
	/// <summary>
	/// DDL triggers use FOR rather than AFTER.
	/// </summary>
	public string EventTime
	{
		get
		{
			if (!IsInsteadOfTrigger)
			{
				return "FOR";
			}
			return "INSTEAD OF";
		}
	}
	public string EventsList
	{
		get
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (Sql2005EventType eventType in EventTypes)
			{
				if (stringBuilder.Length > 0)
				{
					stringBuilder.Append(", ");
				}
				stringBuilder.Append(eventType.Name);
			}
			return stringBuilder.ToString();
		}
	}
	/// <summary>
	/// Writes ALTER AUTHORIZATION ON name TO [principal] only when a principal is attached. It
	/// returns true in every case, including when IgnoreAuthorization skips it.
	/// </summary>
	public virtual bool AlterAuthorization(StreamWriter script)
	{
		if (Formater.Options.IgnoreAuthorization)
		{
			return true;
		}
		if (OwningPrincipal != null)
		{
			script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
			script.Write("ALTER AUTHORIZATION");
			script.Write("{0}{1}ON {2}", Formater.Cr, Formater.Tab, QualifiedName);
			script.Write("{0}{1}TO {2}", Formater.Cr, Formater.Tab, Formater.SquareQuoted(OwningPrincipal.Name));
			script.Write(Formater.Delimiter);
			script.Flush();
		}
		return true;
	}
	public override bool ScriptDisabledState(StreamWriter script, bool enforceEnable)
	{
		// The early exit needs IgnoreEnabledState set and IgnoreOptions clear; with IgnoreOptions
		// set, the state is still scripted.
		if (Formater.Options.IgnoreEnabledState && !Formater.Options.IgnoreOptions)
		{
			return true;
		}
		// Writes TriggerState TRIGGER name Cr Tab ON DATABASE when the trigger is disabled or
		// enforceEnable asks for an explicit state.
		if (IsDisabled || enforceEnable)
		{
			GetDisabledComment(script);
			script.Write("{0} TRIGGER {1}", TriggerState, QualifiedName);
			script.Write("{0}{1}ON DATABASE", Formater.Cr, Formater.Tab);
			script.Write(Formater.Delimiter);
			script.Flush();
		}
		return true;
	}
	public override bool ScriptCreate(StreamWriter script)
	{
		if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 && IsScriptForSQLServer)
		{
			return true;
		}
		if (!base.ScriptCreate(script))
		{
			return false;
		}
		// Authorization follows a successful base create at Sql2005 or later, and for Azure
		// targets at any level.
		if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005 || IsScriptForAzure)
		{
			AlterAuthorization(script);
		}
		return true;
	}
	/// <summary>
	/// parent_class=0 restricts the lookup to database-level triggers, leaving out object-level
	/// triggers with the same name.
	/// </summary>
	public override string ExistsStatement => string.Format("EXISTS(SELECT * FROM sys.triggers WHERE [name] = N{0} AND parent_class=0)", Formater.SqlQuoted(Name));
	public override bool ScriptDrop(StreamWriter script)
	{
		if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 && IsScriptForSQLServer)
		{
			return true;
		}
		if (StopScriptSystemObject || Formater.Options.DontScriptTriggersAndProcedures)
		{
			return true;
		}
		// Permissions and extended properties are dropped before the trigger that owns them.
		DropPermissions(script);
		DropExProperties(script);
		script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
		ScriptCheckBeforeDrop(script);
		// Produces DROP TRIGGER [name] Cr ON DATABASE.
		script.Write("DROP {0} {1}", ObjectClassName.ToUpperInvariant(), QualifiedName);
		script.Write("{0}ON DATABASE", Formater.Cr);
		script.Write(Formater.Delimiter);
		script.Flush();
		return true;
	}
	/// <summary>
	/// The first event with a given ColumnId is kept; duplicates are ignored.
	/// </summary>
	public void AddEventType(Sql2005EventType eventType)
	{
		if (!m_eventTypes.Contains(eventType.ColumnId))
		{
			m_eventTypes.Add(eventType.ColumnId, eventType);
		}
	}
	/// <summary>
	/// Same ordering rules as the CLR trigger (own First/Last first, then None resets against obj
	/// when enforceNone is set). The pre-2005 skip applies only to SQL Server targets.
	/// </summary>
	public override void ScriptTriggerOrder(StreamWriter script, bool enforceNone, SqlTrigger obj)
	{
		if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 && IsScriptForSQLServer)
		{
			return;
		}
		if (IsEncripted && Formater.Options.ScriptType != ObjectScriptType.Show)
		{
			return;
		}
		ISql2005TriggerWithEvents sql2005TriggerWithEvents = obj as ISql2005TriggerWithEvents;
		if (!Formater.Options.IgnoreDmlTriggersOrder)
		{
			foreach (Sql2005EventType eventType in EventTypes)
			{
				if (eventType.EventIsFirst)
				{
					ScriptOrderStmt(script, "First", eventType.Name);
					continue;
				}
				if (eventType.EventIsLast)
				{
					ScriptOrderStmt(script, "Last", eventType.Name);
					continue;
				}
				if (sql2005TriggerWithEvents != null && sql2005TriggerWithEvents.EventTypes.Contains(eventType.ColumnId))
				{
					Sql2005EventType sql2005EventType = sql2005TriggerWithEvents.EventTypes[eventType.ColumnId] as Sql2005EventType;
					if (enforceNone && sql2005EventType != null && (sql2005EventType.EventIsFirst || sql2005EventType.EventIsLast))
					{
						ScriptOrderStmt(script, "None", eventType.Name);
					}
				}
			}
		}
	}
	/// <summary>
	/// Factory used by AddToEventTypes; derived types in the assembly can override it.
	/// </summary>
	internal virtual Sql2005EventType CreateEventType()
	{
		return new Sql2005EventType();
	}
	/// <summary>
	/// Private handler hooked in the constructor; the Formater is set before FromXml so the event
	/// parses with this trigger's settings.
	/// </summary>
	private object AddToEventTypes(object objectToAdd, XmlReader xmlReader)
	{
		Sql2005EventType sql2005EventType = objectToAdd as Sql2005EventType ?? CreateEventType();
		sql2005EventType.Formater = Formater;
		sql2005EventType.FromXml(xmlReader);
		AddEventType(sql2005EventType);
		return sql2005EventType;
	}
}
