/*
 * Produces create, drop and firing-order scripts for a CLR DML trigger attached to a parent table
 * or view. Its event types live in a ColumnsCollection keyed by ColumnId, filled either directly
 * through AddEventType or during XML loading through the AddToEventTypes handler hooked in the
 * constructor. ScriptCreate writes a T-SQL stub with a Print placeholder for levels between None
 * and Sql2005. Otherwise it writes `EXTERNAL NAME`, then authorization, permissions, extended
 * properties, disabled state and First/Last ordering, in that order. ScriptTriggerOrder can also
 * be called with another trigger so that order flags that trigger held are reset to None.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace SelsaRen.Common.Scripting;

public class Sql2005CLRTrigger : Sql2005Trigger, ISql2005AssemblyModule, ISql2005Object, ISqlObject, IScriptableObject, IXmlSerializable, ISql2005CLRTrigger, ISql2005TriggerWithEvents
{
	private Sql2005Assembly assembly;
	/// <summary>
	/// Keyed by ColumnId; AddEventType keeps the first entry for a given id.
	/// </summary>
	private readonly ColumnsCollection m_eventTypes = new ColumnsCollection();
	private int assemblyId = -1;
	private string assemblyName = string.Empty;
	private string assemblyClass = string.Empty;
	private string assemblyMethod = string.Empty;
	public  Sql2005CLRTrigger()
	{
		ObjectClassCodeEx = 32uL;
		// The handler is attached in the constructor so that any event types read from XML are
		// routed through AddToEventTypes.
		EventTypes.OnAddToCollection2 += AddToEventTypes;
		InitOrder();
	}
	/// <summary>
	/// A DML trigger fires either AFTER or INSTEAD OF its statement; this value is written right
	/// after the Tab on the event line.
	/// </summary>
	public string EventTime
	{
		get
		{
			if (!IsInsteadOfTrigger)
			{
				return "AFTER";
			}
			return "INSTEAD OF";
		}
	}
	/// <summary>
	/// Joins event names with ", " in collection order: events named INSERT and UPDATE give
	/// "INSERT, UPDATE", and no events give an empty string.
	/// </summary>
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
	[XmlSerializableMember]
	public ColumnsCollection EventTypes => m_eventTypes;
	/// <summary>
	/// For each event, its own First or Last flag wins. Otherwise, when enforceNone is set and obj
	/// has the same event (matched by ColumnId) flagged First or Last, a "None" order resets it.
	/// The whole step is skipped below Sql2005, or for an encrypted trigger unless the script type
	/// is Show.
	/// </summary>
	public override void ScriptTriggerOrder(StreamWriter script, bool enforceNone, SqlTrigger obj)
	{
		if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005)
		{
			return;
		}
		if (IsEncripted && Formater.Options.ScriptType != ObjectScriptType.Show)
		{
			return;
		}
		// If obj is null or lacks events, only this trigger's own First/Last statements are
		// produced.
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
	/// Reuses objectToAdd when it is an event type and otherwise builds one with CreateEventType.
	/// The Formater is set before FromXml reads the element, and the populated object is returned
	/// to the collection after being added.
	/// </summary>
	public object AddToEventTypes(object objectToAdd, XmlReader xmlReader)
	{
		Sql2005EventType sql2005EventType = objectToAdd as Sql2005EventType ?? CreateEventType();
		sql2005EventType.Formater = Formater;
		sql2005EventType.FromXml(xmlReader);
		AddEventType(sql2005EventType);
		return sql2005EventType;
	}
	/// <summary>
	/// A second event with the same ColumnId is ignored silently, so a list read twice does not
	/// produce duplicate events.
	/// </summary>
	public void AddEventType(Sql2005EventType eventType)
	{
		if (!m_eventTypes.Contains(eventType.ColumnId))
		{
			m_eventTypes.Add(eventType.ColumnId, eventType);
		}
	}
	public override string ExistsStatement
	{
		get
		{
			// The type 'TA' query covers Sql2005 and later as well as None or lower; the levels in
			// between use the base check.
			if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005 || Formater.Options.ScriptCompatibility <= ScriptCompatibilityLevel.None)
			{
				return string.Format("EXISTS(SELECT * FROM sys.objects WHERE [object_id] = OBJECT_ID(N{0}) AND [type]=N'TA')", Formater.SqlQuoted(QualifiedName));
			}
			return base.ExistsStatement;
		}
	}
	public override bool ScriptCreate(StreamWriter script)
	{
		if (StopScriptSystemObject || Formater.Options.DontScriptTriggersAndProcedures)
		{
			return true;
		}
		// This stub branch runs only strictly between None and Sql2005.
		if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 && Formater.Options.ScriptCompatibility > ScriptCompatibilityLevel.None)
		{
			script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
			ScriptCheckBeforeCreate(script);
			if (Formater.Options.ScriptType != ObjectScriptType.Parser && Formater.Options.CheckForExistence)
			{
				script.Write("EXEC sp_executesql N'\r\n");
			}
			script.Write("CREATE TRIGGER {0}{1}", QualifiedName, Formater.Cr);
			script.Write("{0}ON {1}{2}", Formater.Tab, ParentQualifiedName, Formater.Cr);
			// Writes Tab EventTime Cr Tab Tab EventsList Cr: for example, a tab then AFTER on one
			// line and two tabs then INSERT, UPDATE on the next.
			script.Write("{0}{1}{3}{0}{0}{2}{3}", Formater.Tab, EventTime, EventsList, Formater.Cr);
			// Inside the N'...' literal a single quote must be doubled. The Print becomes Print
			// ''Add CLR code replacement'' when wrapped and Print 'Add CLR code replacement' when
			// not.
			bool inExecuteSql = Formater.Options.ScriptType != ObjectScriptType.Parser && Formater.Options.CheckForExistence;
			script.Write("AS{0}-- Add CLR code replacement here{0}Print {1}Add CLR code replacement{1}{0}", Formater.Cr, inExecuteSql ? "''" : "'");
			if (inExecuteSql)
			{
				script.Write("\r\n'");
			}
			script.Write(Formater.Delimiter);
			script.Flush();
			ScriptCreatePermissions(script);
			CreateExProperties(script);
			return true;
		}
		script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
		ScriptCheckBeforeCreate(script);
		if (Formater.Options.ScriptType != ObjectScriptType.Parser && Formater.Options.CheckForExistence)
		{
			script.Write("EXEC sp_executesql N'\r\n");
		}
		script.Write("CREATE TRIGGER {0}{1}", QualifiedName, Formater.Cr);
		script.Write("{0}ON {1}{2}", Formater.Tab, ParentQualifiedName, Formater.Cr);
		script.Write("{0}{1}{3}{0}{0}{2}{3}", Formater.Tab, EventTime, EventsList, Formater.Cr);
		if (IsSystemObject && (AssemblyName.Length <= 0 || AssemblyClass.Length <= 0 || AssemblyMethod.Length <= 0))
		{
			script.Write("AS{0}{1}EXTERNAL NAME {2}.{3}.{4}", Formater.Cr, Formater.Tab, (AssemblyName.Length > 0) ? Formater.SquareQuoted(AssemblyName) : "[Unknown]", (AssemblyClass.Length > 0) ? Formater.SquareQuoted(AssemblyClass) : "[Unknown]", (AssemblyMethod.Length > 0) ? Formater.SquareQuoted(AssemblyMethod) : "[Unknown]");
		}
		else
		{
			script.Write("AS{0}{1}EXTERNAL NAME {2}.{3}.{4}", Formater.Cr, Formater.Tab, Formater.SquareQuoted(AssemblyName), Formater.SquareQuoted(AssemblyClass), Formater.SquareQuoted(AssemblyMethod));
		}
		if (Formater.Options.ScriptType != ObjectScriptType.Parser && Formater.Options.CheckForExistence)
		{
			script.Write("\r\n'");
		}
		script.Write(Formater.Delimiter);
		script.Flush();
		AlterAuthorization(script);
		ScriptCreatePermissions(script);
		CreateExProperties(script);
		// Passing false and null keeps the output limited to this trigger's own state: a DISABLE
		// only if disabled, and only its own First/Last orders.
		ScriptDisabledState(script, enforceEnable: false);
		ScriptTriggerOrder(script, enforceNone: false, null);
		return true;
	}
	public override bool ScriptDrop(StreamWriter script)
	{
		if (StopScriptSystemObject || Formater.Options.DontScriptTriggersAndProcedures)
		{
			return true;
		}
		return base.ScriptDrop(script);
	}
	[XmlSerializableAttribute]
	public int AssemblyId
	{
		get
		{
			return assemblyId;
		}
		set
		{
			assemblyId = value;
		}
	}
	public Sql2005Assembly Assembly
	{
		get
		{
			return assembly;
		}
		set
		{
			assembly = value;
		}
	}
	[XmlSerializableAttribute]
	public string AssemblyName
	{
		get
		{
			return assemblyName;
		}
		set
		{
			assemblyName = value;
		}
	}
	[XmlSerializableAttribute]
	public string AssemblyClass
	{
		get
		{
			return assemblyClass;
		}
		set
		{
			assemblyClass = value;
		}
	}
	[XmlSerializableAttribute]
	public string AssemblyMethod
	{
		get
		{
			return assemblyMethod;
		}
		set
		{
			assemblyMethod = value;
		}
	}
	/// <summary>
	/// Factory used by AddToEventTypes when the collection supplies no instance; derived types in
	/// the assembly can override it to supply a subtype.
	/// </summary>
	internal virtual Sql2005EventType CreateEventType()
	{
		return new Sql2005EventType();
	}
}
