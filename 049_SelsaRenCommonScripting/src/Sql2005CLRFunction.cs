/*
 * Scripts a CLR scalar function. For levels between None and Sql2005 it writes a T-SQL CREATE
 * FUNCTION placeholder whose body returns the return parameter's default value. For None, and for
 * Sql2005 or later, it writes the CLR form with a WITH clause and an EXTERNAL NAME
 * assembly.class.method clause. The WITH clause is built from the EXECUTE AS and null-input
 * helpers and is left out when both are empty. ExistsStatement splits levels the same way
 * ScriptCreate does.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Linq; 


namespace SelsaRen.Common.Scripting
{
	public class Sql2005CLRFunction : Sql2005Function, ISql2005AssemblyModule
	{
		private Sql2005Assembly assembly = null;
		/// <summary>
		/// Stays -1 until a value is set.
		/// </summary>
		private int assemblyId = -1;
		private string assemblyName = String.Empty;
		private string assemblyClass = String.Empty;
		private string assemblyMethod = String.Empty;

		public Sql2005CLRFunction()
		{
			this.ObjectClassCodeEx = 4UL;
			this.InitOrder();
		}

		//	Parameter definition list for script
		public string ParameterDefinition
		{
			get
			{
				// Each parameter goes on its own tab-indented line, with a comma and line break
				// between entries. For example, two parameters give Tab+p1+","+Cr+Tab+p2.
				StringBuilder s = new StringBuilder();
				foreach (Sql2005Parameter parameter in Parameters)
				{
					if (s.Length > 0)
					{
						s.AppendFormat(",{0}", Formater.Cr);
					}
					s.AppendFormat("{0}{1}", Formater.Tab, parameter.ParameterDefinition);
				} 
				return s.ToString();
			}
		}

        public override string ExistsStatement
        {
            get
            {
                // SQL Server levels below Sql2005 have no sys.objects and no CLR functions, so they
                // take the base check of their T-SQL stand-in.
                if (this.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 &&
                    this.Formater.Options.ScriptCompatibility > ScriptCompatibilityLevel.None)
                    return base.ExistsStatement;
                // FS marks a CLR scalar function in sys.objects.
                return string.Format(
                    "EXISTS(SELECT * FROM sys.objects WHERE [object_id] = OBJECT_ID(N{0}) AND [type]=N'FS')",
                    Formater.SqlQuoted(QualifiedName));
            }
        }

        //	Called while scripting CREATE
        public override bool ScriptCreate(StreamWriter script)
		{
			// When StopScriptSystemObject is set, nothing is written and true is still returned.
			if(this.StopScriptSystemObject)
				return true;

			//	2000
			if(this.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 && 
                this.Formater.Options.ScriptCompatibility > ScriptCompatibilityLevel.None)
			{
				// None is excluded from this branch, so a level of None takes the CLR form below.
				script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
				ScriptCheckBeforeCreate(script);
				if(this.Formater.Options.ScriptType != ObjectScriptType.Parser && Formater.Options.CheckForExistence)
					script.Write("EXEC sp_executesql N'\r\n");
				script.Write("CREATE FUNCTION {0}", QualifiedName);
				// With parameters, the list is wrapped in parentheses on separate lines. With
				// none, () follows the name directly.
				if(this.Parameters.Count > 0)
					script.Write("{0}({0}{1}{0}){0}", this.Formater.Cr, ParameterDefinition);
				else
					script.Write("(){0}", this.Formater.Cr);
				script.Write("{0}RETURNS {1}{2}", this.Formater.Tab, ReturnTypeDefinition, this.Formater.Cr);
				// The placeholder body returns the return parameter's default value in place of
				// the CLR code.
				script.Write("AS{0}BEGIN{0}-- Add CLR code replacement here{0}RETURN {1}{0}END", this.Formater.Cr, ReturnParameter.DefaultValue);
				if(this.Formater.Options.ScriptType != ObjectScriptType.Parser && Formater.Options.CheckForExistence)
					script.Write("\r\n'");
				script.Write(Formater.Delimiter);
				script.Flush();

				ScriptCreatePermissions(script);
				CreateExProperties(script);
			}
			//	2005 CLR
			else
			{
				//Sql 2005 CLR
				script.Write(this.Formater.ProcessSummary(ScriptActionType.Create, this));
				this.ScriptCheckBeforeCreate(script);
				if(this.Formater.Options.ScriptType != ObjectScriptType.Parser && Formater.Options.CheckForExistence)
					script.Write("EXEC sp_executesql N'\r\n");
				script.Write("CREATE FUNCTION {0}", this.QualifiedName);
				if(this.Parameters.Count > 0)
					script.Write("{0}({0}{1}{0}){0}", this.Formater.Cr, this.ParameterDefinition);
				else
					script.Write("(){0}", this.Formater.Cr);
				script.Write("{0}RETURNS {1}{2}", this.Formater.Tab, this.ReturnTypeDefinition, this.Formater.Cr);
				// GetWithOptionScript returns either empty text or a WITH clause ending in a line
				// break. When it is empty, only the tab is written before AS.
				script.Write("{0}{1}", this.Formater.Tab, this.GetWithOptionScript());
				if(this.IsSystemObject && (this.AssemblyName.Length == 0 || this.AssemblyClass.Length == 0 || this.AssemblyMethod.Length == 0))
					script.Write("AS{0}{1}EXTERNAL NAME {2}.{3}.{4}", this.Formater.Cr, this.Formater.Tab, this.AssemblyName.Length > 0 ? this.Formater.SquareQuoted(this.AssemblyName) : "[Unknown]", this.AssemblyClass.Length > 0 ? this.Formater.SquareQuoted(this.AssemblyClass) : "[Unknown]", this.AssemblyMethod.Length > 0 ? this.Formater.SquareQuoted(this.AssemblyMethod) : "[Unknown]");
				else
					script.Write("AS{0}{1}EXTERNAL NAME {2}.{3}.{4}", this.Formater.Cr, this.Formater.Tab, this.Formater.SquareQuoted(this.AssemblyName), this.Formater.SquareQuoted(this.AssemblyClass), this.Formater.SquareQuoted(this.AssemblyMethod));
				if(this.Formater.Options.ScriptType != ObjectScriptType.Parser && Formater.Options.CheckForExistence)
					script.Write("'");
				script.Write(this.Formater.Delimiter);
				script.Flush();

				// Only the CLR branch writes AlterAuthorization.
				this.AlterAuthorization(script);
				this.ScriptCreatePermissions(script);
				this.CreateExProperties(script);
			}

			return true;
		}

		/// <summary>
		/// Starts from "WITH ", adds the EXECUTE AS part, then adds the null-input part, joined
		/// with ", " when both exist. If nothing was added, the length is still that of "WITH " and
		/// an empty string is returned. For example, principal id -2 with NullOnNullInput true
		/// gives "WITH EXECUTE AS OWNER, RETURNS NULL ON NULL INPUT " plus Cr.
		/// </summary>
		internal virtual string GetWithOptionScript()
		{
			StringBuilder script = new StringBuilder();
			script.Append("WITH ");
			script.Append(GetOptionExecuteAsScript());
			string s = GetOptionNullInputScript();
			if (!string.IsNullOrEmpty(s))
			{
				if (script.Length > "WITH ".Length)
				{
					script.Append(", " + s);
				}
				else
				{
					script.Append(s);
				}
			}

			if (script.Length > "WITH ".Length)
			{
				script.Append(Formater.Cr);
				return script.ToString();
			}
			return string.Empty;
		}

		/// <summary>
		/// Ids -1 and -2 map to CALLER and OWNER. Any other id writes the principal name as an
		/// N'...' literal, or returns empty when that name is null or empty, so no EXECUTE AS
		/// appears.
		/// </summary>
		internal virtual string GetOptionExecuteAsScript()
		{
			StringBuilder script = new StringBuilder();
			script.Append("EXECUTE AS ");
            switch (ExecuteAsPrincipalId)
            {
                case ExecuteAsType.EXECUTE_AS_CALLER:
                    script.Append("CALLER");
                    break;
                case ExecuteAsType.EXECUTE_AS_OWNER:
                    script.Append("OWNER");
                    break;
                default:
                    if (string.IsNullOrEmpty(ExecuteAsPrincipalName))
                        return string.Empty;
                    script.Append(string.Format(CultureInfo.InvariantCulture, "N'{0}'", ExecuteAsPrincipalName));
                    break;
            }

            return script.ToString();
		}

		/// <summary>
		/// Returns the clause with a trailing space when NullOnNullInput is true, otherwise an
		/// empty string.
		/// </summary>
		internal virtual string GetOptionNullInputScript()
		{
			StringBuilder script = new StringBuilder();
			if (NullOnNullInput)
			{
				script.Append("RETURNS NULL ON NULL INPUT ");
			}
			return script.ToString();
		}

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
