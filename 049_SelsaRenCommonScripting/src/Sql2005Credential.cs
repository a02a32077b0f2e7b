/*
 * Scripts a server credential as `CREATE CREDENTIAL name WITH IDENTITY = 'identity'` and `DROP
 * CREDENTIAL name`. Nothing is written below Sql2005. The create path writes a summary, then the
 * overridable body, then runs the base create; the drop path runs the base drop first and stops if
 * it fails.
 */
using System.Xml.Serialization;
using System.Globalization;
using System.IO;

namespace SelsaRen.Common.Scripting;

public class Sql2005Credential : Sql2005ServerScopedObject
{
	/// <summary>
	/// Starts empty, not null, so SqlQuoted always receives a string unless a caller assigns null.
	/// </summary>
	private string identity = string.Empty;
	internal  Sql2005Credential()
	{
		objectClass = SqlObjClass.Credential;
		InitOrder();
	}
	[XmlSerializableAttribute]
	public string Identity
	{
		get
		{
			return identity;
		}
		set
		{
			identity = value;
		}
	}
	public override SqlObjClass ObjectClass => SqlObjClass.Credential;
	public override string ObjectClassName => "Credential";
	public override string ExistsStatement => string.Format(CultureInfo.InvariantCulture, "EXISTS(SELECT * FROM sys.credentials WHERE [name] = N{0})", Formater.SqlQuoted(Name));
	public override bool ScriptCreate(StreamWriter script)
	{
		if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005)
		{
			return true;
		}
		script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
		// Existence check, statement and delimiter come from ScriptCreateBody, which derived types
		// may override.
		ScriptCreateBody(script);
		script.Flush();
		return base.ScriptCreate(script);
	}
	public override bool ScriptDrop(StreamWriter script)
	{
		if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005)
		{
			return true;
		}
		// A false result from the base drop aborts before DROP CREDENTIAL is written.
		if (!base.ScriptDrop(script))
		{
			return false;
		}
		script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
		ScriptCheckBeforeDrop(script);
		script.Write("DROP CREDENTIAL {0}", QualifiedName);
		script.Write(Formater.Delimiter);
		script.Flush();
		return true;
	}
	protected virtual void ScriptCreateBody(StreamWriter script)
	{
		ScriptCheckBeforeCreate(script);
		// The identity is quoted as a SQL string literal, while the name goes through
		// QualifiedName.
		script.Write("CREATE CREDENTIAL {0} WITH IDENTITY = {1}", QualifiedName, Formater.SqlQuoted(Identity));
		script.Write(Formater.Delimiter);
	}
}
