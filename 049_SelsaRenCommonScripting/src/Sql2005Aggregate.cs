/*
 * Scripts a CLR user-defined aggregate for CREATE and DROP, choosing the output by the formatter's
 * script compatibility level. Below Sql2005 it writes a T-SQL CREATE FUNCTION placeholder whose
 * body returns the return parameter's default value. At Sql2005 and above it writes CREATE
 * AGGREGATE with an EXTERNAL NAME assembly.class clause. Both branches wrap the statement in EXEC
 * sp_executesql when existence checks are on and the script type is not Parser, and both then add
 * permissions and extended properties. The serialized assembly fields feed the EXTERNAL NAME
 * clause.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
	public class Sql2005Aggregate : Sql2005Function, ISql2005AssemblyModule
	{
		/// <summary>
		/// Assembly link state. The names default to empty, which the CLR branch treats as missing
		/// for system objects.
		/// </summary>
		private Sql2005Assembly assembly = null;
		private int assemblyId = -1;
		private string assemblyName = String.Empty;
		private string assemblyClass = String.Empty;
		private string assemblyMethod = String.Empty;

		internal Sql2005Aggregate():base()
		{
            this.ObjectClassCodeEx = 1UL;
            this.InitOrder();
		}

		//	Parameter definition string for script
		public virtual string ParameterDefinition
		{
			get
			{
				// Only the first non-null parameter's definition is returned and later ones are
				// ignored. An empty or all-null collection yields an empty string.
				Sql2005Parameter aggregateParameter = null;
				foreach(Sql2005Parameter param in this.Parameters)
				{
					if(param != null)
					{
						aggregateParameter = param;
						break;
					}
				}

				if(aggregateParameter != null)
					return aggregateParameter.ParameterDefinition;
				else
					return string.Empty;
			}
		}

		public override string ObjectClassName
		{
			get
			{
				return "Aggregate";
			}
		}

		public override string ExistsStatement
		{
			get
			{
				// Pre-2005 targets script a plain function, so they use the base check. Otherwise
				// the check looks in sys.objects for type AF, which is a CLR aggregate.
				if(this.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005)
					return base.ExistsStatement;
				return string.Format("EXISTS(SELECT * FROM sys.objects WHERE [object_id] = OBJECT_ID(N{0}) AND [type]=N'AF')", this.Formater.SqlQuoted(this.QualifiedName));
			}
		}

		//	Called while scripting CREATE
		public override bool ScriptCreate(StreamWriter script)
		{
			// When StopScriptSystemObject is set, nothing is written and true is still returned.
			if (StopScriptSystemObject)
				return true;

			if(this.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005)
			{
				script.Write(this.Formater.ProcessSummary(ScriptActionType.Create, this));
				this.ScriptCheckBeforeCreate(script);
				// The opening EXEC sp_executesql N' must stay under the same condition as the
				// closing quote written after the body, or the literal is left unbalanced.
				if(this.Formater.Options.ScriptType != ObjectScriptType.Parser && Formater.Options.CheckForExistence)
					script.Write("EXEC sp_executesql N'\r\n");
				script.Write("CREATE FUNCTION {0} ({1}){2}", this.QualifiedName, this.ParameterDefinition, this.Formater.Cr);
				script.Write("{0}RETURNS {1}{2}", this.Formater.Tab, this.ReturnTypeDefinition, this.Formater.Cr);
				// The placeholder body returns the return parameter's default value, so the
				// function has a body without the CLR code.
				script.Write("AS{0}BEGIN{0}-- Add CLR code replacement here{0}RETURN {1}{0}END", this.Formater.Cr, this.ReturnParameter.DefaultValue);
				if(this.Formater.Options.ScriptType != ObjectScriptType.Parser && Formater.Options.CheckForExistence)
					script.Write("\r\n'");
				script.Write(this.Formater.Delimiter);
				script.Flush();

				this.ScriptCreatePermissions(script);
				this.CreateExProperties(script);
			}
			else
			{
				//Sql 2005 CLR
				script.Write(this.Formater.ProcessSummary(ScriptActionType.Create, this));
				this.ScriptCheckBeforeCreate(script);
				if(this.Formater.Options.ScriptType != ObjectScriptType.Parser && Formater.Options.CheckForExistence)
					script.Write("EXEC sp_executesql N'\r\n");
				script.Write("CREATE AGGREGATE {0} ({1}){2}", this.QualifiedName, this.ParameterDefinition, this.Formater.Cr);
				script.Write("{0}RETURNS {1}{2}", this.Formater.Tab, this.ReturnTypeDefinition, this.Formater.Cr);
				// For a system object missing its assembly or class name, [Unknown] replaces the
				// missing part so the clause keeps its two-part shape. For example, an empty
				// AssemblyClass gives EXTERNAL NAME <quoted assembly>.[Unknown].
				if(this.IsSystemObject && (this.AssemblyName.Length == 0 || this.AssemblyClass.Length == 0))
					script.Write("EXTERNAL NAME {0}.{1}", this.AssemblyName.Length > 0 ? this.Formater.SquareQuoted(this.AssemblyName) : "[Unknown]", this.AssemblyClass.Length > 0 ? this.Formater.SquareQuoted(this.AssemblyClass) : "[Unknown]");
				else
					script.Write("EXTERNAL NAME {0}.{1}", this.Formater.SquareQuoted(this.AssemblyName), this.Formater.SquareQuoted(this.AssemblyClass));
				if(this.Formater.Options.ScriptType != ObjectScriptType.Parser && Formater.Options.CheckForExistence)
					script.Write("\r\n'");
				script.Write(this.Formater.Delimiter);
				script.Flush();

				// Only the CLR branch writes AlterAuthorization. The pre-2005 branch goes straight
				// to permissions.
				this.AlterAuthorization(script);
				this.ScriptCreatePermissions(script);
				this.CreateExProperties(script);
			}

			return true;
		}

		//	Called while scripting DROP
		public override bool ScriptDrop(StreamWriter script)
		{
			// Extended properties and permissions are dropped before the object. DROP FUNCTION or
			// DROP AGGREGATE is then chosen by the same Sql2005 cut-off that CREATE uses.
			this.DropExProperties(script);
			this.DropPermissions(script);
			script.Write(this.Formater.ProcessSummary(ScriptActionType.Drop, this));
			ScriptCheckBeforeDrop(script);
			script.Write(string.Format(CultureInfo.InvariantCulture, "DROP {0} {1}", this.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 ? "FUNCTION" : "AGGREGATE", this.QualifiedName));
			script.Write(this.Formater.Delimiter);
			script.Flush();
			return true;
		}

		/// <summary>
		/// Stays -1 until a value is set.
		/// </summary>
		[XmlSerializable]
		public int AssemblyId
		{
			get { return this.assemblyId; }
			set { this.assemblyId = value; }
		}

		public Sql2005Assembly Assembly
		{
			get { return this.assembly; }
			set { this.assembly = value; }
		}

		[XmlSerializable]
		public string AssemblyName
		{
			get { return this.assemblyName; }
			set { this.assemblyName = value; }
		}

		[XmlSerializable]
		public string AssemblyClass
		{
			get { return this.assemblyClass; }
			set { this.assemblyClass = value; }
		}

		[XmlSerializable]
		public string AssemblyMethod
		{
			get { return this.assemblyMethod; }
			set { this.assemblyMethod = value; }
		}
	}
}
