/*
 * Produces create scripts for a CLR table-valued function, whose returned table's columns come
 * from ColumnsList. Every compatibility level below Sql2005, including None, gets a T-SQL stub:
 * `RETURNS @res TABLE (...)` around a `BEGIN RETURN END` placeholder. Sql2005 and later get
 * GetReturnsScript's `RETURNS TABLE (...)` plus the WITH option, followed by `EXTERNAL NAME`. The
 * sp_executesql wrapping and the trailing authorization, permissions and extended properties
 * follow the same pattern as the other CLR modules.
 */
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.Globalization;

namespace SelsaRen.Common.Scripting;

public class Sql2005CLRTableValuedFunction : Sql2005CLRFunction, ISql2005AssemblyModule, ISql2005Object, ISqlObject, IScriptableObject, IXmlSerializable, ITabledObject
{
	public  Sql2005CLRTableValuedFunction()
	{
		ObjectClassCodeEx = 16uL;
		InitOrder();
	}
	/// <summary>
	/// Built like the procedure's list (tab-indented, joined by "," plus Cr) but without OUTPUT
	/// markers, because function parameters have none.
	/// </summary>
	public string ParameterDefinition
	{
		get
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (Sql2005Parameter parameter in Parameters)
			{
				if (stringBuilder.Length > 0)
				{
					stringBuilder.AppendFormat(",{0}", Formater.Cr);
				}
				stringBuilder.AppendFormat("{0}{1}", Formater.Tab, parameter.ParameterDefinition);
			}
			return stringBuilder.ToString();
		}
	}
	/// <summary>
	/// The returned table's column list is reused inside the parentheses of both RETURNS forms.
	/// </summary>
	public override string ReturnTypeDefinition => ColumnsList();
	public override string ExistsStatement
	{
		get
		{
			// Unlike the procedure and trigger checks, None is not included here: every level
			// below Sql2005 uses the base existence check.
			if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005)
			{
				return string.Format("EXISTS(SELECT * FROM sys.objects WHERE [object_id] = OBJECT_ID(N{0}) AND [type]=N'FT')", Formater.SqlQuoted(QualifiedName));
			}
			return base.ExistsStatement;
		}
	}
	public override bool ScriptCreate(StreamWriter script)
	{
		// Only StopScriptSystemObject suppresses a function; the DontScriptTriggersAndProcedures
		// option is not consulted here.
		if (StopScriptSystemObject)
		{
			return true;
		}
		if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005)
		{
			script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
			ScriptCheckBeforeCreate(script);
			if (Formater.Options.ScriptType != ObjectScriptType.Parser && Formater.Options.CheckForExistence)
			{
				script.Write("EXEC sp_executesql N'\r\n");
			}
			script.Write("CREATE FUNCTION {0}", QualifiedName);
			// Parentheses are always written. A function with no parameters gets "()" followed by
			// Cr, since CREATE FUNCTION requires them.
			if (Parameters.Count > 0)
			{
				script.Write("{0}({0}{1}{0}){0}", Formater.Cr, ParameterDefinition);
			}
			else
			{
				script.Write("(){0}", Formater.Cr);
			}
			// The stub declares a named table variable @res so the placeholder `BEGIN ... RETURN
			// END` body is a valid multi-statement function.
			script.Write("{0}RETURNS @res TABLE{2}{3}({2}{1}{2}{3}){2}", Formater.Tab, ReturnTypeDefinition, Formater.Cr, Formater.Tab);
			script.Write("AS{0}BEGIN{0}-- Add CLR code replacement here{0}RETURN {0}END", Formater.Cr);
			if (Formater.Options.ScriptType != ObjectScriptType.Parser && Formater.Options.CheckForExistence)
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
		script.Write("CREATE FUNCTION {0}", QualifiedName);
		if (Parameters.Count > 0)
		{
			script.Write("{0}({0}{1}{0}){0}", Formater.Cr, ParameterDefinition);
		}
		else
		{
			script.Write("(){0}", Formater.Cr);
		}
		// On this path the RETURNS clause and WITH options come from the overridable
		// GetReturnsScript rather than being written inline.
		script.Write(GetReturnsScript());
		// Missing parts of a system object are written as "[Unknown]", as in the procedure.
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
		return true;
	}
	/// <summary>
	/// Builds Tab "RETURNS TABLE" Cr Tab "(" Cr columns Cr Tab ")" Cr, then a tab and
	/// GetWithOptionScript's text. Invariant culture keeps the formatting independent of the
	/// machine locale. Being internal virtual, it can be replaced by derived types in the same
	/// assembly.
	/// </summary>
	internal virtual string GetReturnsScript()
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(string.Format(CultureInfo.InvariantCulture, "{0}RETURNS TABLE{2}{3}({2}{1}{2}{3}){2}", Formater.Tab, ReturnTypeDefinition, Formater.Cr, Formater.Tab));
		stringBuilder.Append(string.Format(CultureInfo.InvariantCulture, "{0}{1}", Formater.Tab, GetWithOptionScript()));
		return stringBuilder.ToString();
	}
}
