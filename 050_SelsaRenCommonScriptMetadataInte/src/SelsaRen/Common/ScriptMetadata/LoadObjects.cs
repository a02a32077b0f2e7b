using System;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata
{
	/// <summary>An error occured during parsing, metadata loading or drawing the database diagram</summary>
	/// <param name="error">Message that explains what happened</param>
	public delegate void OnParseError(string error);

	/// <summary>Loads the object specified by input parameters and returns it</summary>
	/// <param name="objectClass">Type of the object</param>
	/// <param name="schema">Schema of the object</param>
	/// <param name="name">Object's name</param>
	public delegate string GetObjectScript(SqlObjClass objectClass, string schema, string name);
}
