/*
 * Produces T-SQL create and drop scripts for a stored procedure backed by a CLR assembly method.
 * ScriptCreate chooses its output by Formater.Options.ScriptCompatibility. Levels between None and
 * Sql2005 get a plain T-SQL procedure stub with a placeholder comment. Sql2005 and later, and None
 * or lower, get an `AS EXTERNAL NAME assembly.class.method` body built from the three assembly
 * strings. In both cases, when CheckForExistence is on and the script type is not Parser, the
 * statement is wrapped in `EXEC sp_executesql N'...'`. After the statement come authorization,
 * permissions and extended properties.
 */
using System.Text;
using System.Xml.Serialization;
using System.IO;

namespace SelsaRen.Common.Scripting;

public class Sql2005CLRProcedure : Sql2005Procedure, ISql2005AssemblyModule, ISql2005Object, ISqlObject, IScriptableObject, IXmlSerializable
{
	/// <summary>
	/// Only this reference lacks the XmlSerializable marker; the id and the three name strings are
	/// the serialized link to the assembly.
	/// </summary>
	private Sql2005Assembly assembly;
	private int assemblyId = -1;
	/// <summary>
	/// The three assembly strings start empty, not null, because ScriptCreate reads their Length.
	/// </summary>
	private string assemblyName = string.Empty;
	private string assemblyClass = string.Empty;
	private string assemblyMethod = string.Empty;
	public  Sql2005CLRProcedure()
	{
		ObjectClassCodeEx = 8uL;
		InitOrder();
	}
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
				if (parameter.IsOutput)
				{
					stringBuilder.Append(" OUTPUT");
				}
			}
			return stringBuilder.ToString();
		}
	}
	public override string ExistsStatement
	{
		get
		{
			// The sys.objects query with type 'PC' is used both at Sql2005 or later and at None or
			// below; only the levels in between fall back to the base check.
			if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005 || Formater.Options.ScriptCompatibility <= ScriptCompatibilityLevel.None)
			{
				return string.Format("EXISTS(SELECT * FROM sys.objects WHERE [object_id] = OBJECT_ID(N{0}) AND [type]=N'PC')", Formater.SqlQuoted(QualifiedName));
			}
			return base.ExistsStatement;
		}
	}
	public override bool ScriptCreate(StreamWriter script)
	{
		// A skipped procedure still reports success (true) without writing anything.
		if (StopScriptSystemObject || Formater.Options.DontScriptTriggersAndProcedures)
		{
			return true;
		}
		// A pre-2005 target cannot hold a CLR module, so this branch writes a T-SQL body that only
		// carries a placeholder comment.
		if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 && Formater.Options.ScriptCompatibility > ScriptCompatibilityLevel.None)
		{
			script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
			ScriptCheckBeforeCreate(script);
			if (Formater.Options.ScriptType != ObjectScriptType.Parser && Formater.Options.CheckForExistence)
			{
				// This opens an N' literal, and the matching "\r\n'" write closes it. Both are
				// guarded by the same condition so the quotes stay balanced.
				script.Write("EXEC sp_executesql N'\r\n");
			}
			// Format order is name, Cr, parameter list, Cr: {2} is used twice, so the parameters
			// sit on their own lines.
			script.Write("CREATE PROCEDURE {0}{2}{1}{2}", QualifiedName, ParameterDefinition, Formater.Cr);
			script.Write("AS{0}-- Add CLR code replacement here{0}", Formater.Cr);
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
		script.Write("CREATE PROCEDURE {0}{2}{1}{2}", QualifiedName, ParameterDefinition, Formater.Cr);
		// A system object missing any of the three parts gets "[Unknown]" for each empty part.
		// Example: a name and class with no method gives [Asm].[Cls].[Unknown].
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
		// Ownership is scripted before permissions and extended properties, and only on this
		// Sql2005 path.
		AlterAuthorization(script);
		ScriptCreatePermissions(script);
		CreateExProperties(script);
		return true;
	}
	public override bool ScriptDrop(StreamWriter script)
	{
		// Drop is skipped under the same conditions as create, so the create and drop scripts stay
		// symmetric.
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
}
