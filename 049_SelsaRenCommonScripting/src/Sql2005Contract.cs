/*
 * Scripts a Service Broker contract: `CREATE CONTRACT` with an optional AUTHORIZATION clause and
 * its message types in parentheses, and `DROP CONTRACT`. Nothing is written below Sql2005.
 * Contracts whose Id is below 65536 count as system objects and are never dropped. Message types
 * are read from XML through a collection handler that attaches the Formater before parsing.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Globalization;
using System.IO;

namespace SelsaRen.Common.Scripting;

public class Sql2005Contract : Sql2005ServerScopedObject
{
	/// <summary>
	/// Ids below this value are treated as built-in contracts by IsSystemObject.
	/// </summary>
	private const int MIN_USER_CONTRACT_ID = 65536;
	private readonly ColumnsCollection messageTypes = new ColumnsCollection();
	internal  Sql2005Contract()
	{
		objectClass = SqlObjClass.Contract;
		// Routes message types read from XML through MessageTypesOnAddToCollection.
		MessageTypes.OnAddToCollection2 += MessageTypesOnAddToCollection;
		InitOrder();
	}
	[XmlSerializableMember]
	public ColumnsCollection MessageTypes => messageTypes;
	/// <summary>
	/// Message types are keyed by Name.
	/// </summary>
	public void AddMessageType(Sql2005MessageTypeInContract messageType)
	{
		MessageTypes.Add(messageType.Name, messageType);
	}
	public override string ObjectClassName => "Contract";
	public override SqlObjClass ObjectClass => SqlObjClass.Contract;
	public override bool ScriptCreate(StreamWriter script)
	{
		if (StopScriptSystemObject)
		{
			return true;
		}
		if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005)
		{
			return true;
		}
		script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
		ScriptCheckBeforeCreate(script);
		script.Write("CREATE CONTRACT {0}", QualifiedName);
		// AUTHORIZATION is added only when an owning principal name is present.
		if (!string.IsNullOrEmpty(OwningPrincipalName))
		{
			script.Write("{0}{1}AUTHORIZATION {2}", Formater.Cr, Formater.Tab, QualifiedOwningName);
		}
		// ColList supplies the parenthesised message-type list, so the statement looks like CREATE
		// CONTRACT name Cr Tab (list).
		string colList = MessageTypes.ColList;
		script.Write("{0}{1}({2})", Formater.Cr, Formater.Tab, colList);
		script.Write(Formater.Delimiter);
		script.Flush();
		// The base create runs after the contract statement has been written and flushed.
		return base.ScriptCreate(script);
	}
	public override string ExistsStatement => string.Format(CultureInfo.InvariantCulture, "EXISTS(SELECT * FROM sys.service_contracts WHERE [name] = N{0})", Formater.SqlQuoted(Name));
	public override bool ScriptDrop(StreamWriter script)
	{
		if (IsSystemObject)
		{
			return true;
		}
		// Base drop output comes first, and a false result from it stops the DROP CONTRACT.
		if (!base.ScriptDrop(script))
		{
			return false;
		}
		if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005)
		{
			script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
			ScriptCheckBeforeDrop(script);
			script.Write("DROP CONTRACT {0}", QualifiedName);
			script.Write(Formater.Delimiter);
			script.Flush();
		}
		return true;
	}
	public override bool IsSystemObject
	{
		get
		{
			// Computed from Id alone: Id 65535 is a system contract and Id 65536 is a user one.
			return Id < MIN_USER_CONTRACT_ID;
		}
		set
		{
			base.IsSystemObject = value;
		}
	}
	private object MessageTypesOnAddToCollection(object objectToAdd, XmlReader xmlReader)
	{
		Sql2005MessageTypeInContract sql2005MessageTypeInContract = objectToAdd as Sql2005MessageTypeInContract ?? new Sql2005MessageTypeInContract();
		sql2005MessageTypeInContract.Formater = Formater;
		sql2005MessageTypeInContract.FromXml(xmlReader);
		AddMessageType(sql2005MessageTypeInContract);
		return sql2005MessageTypeInContract;
	}
}
