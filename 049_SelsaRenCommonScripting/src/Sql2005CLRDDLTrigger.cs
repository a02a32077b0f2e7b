/*
 * Scripts a CLR DDL trigger scoped to the database, for Sql2005-compatible targets only.
 * ScriptCreate writes CREATE TRIGGER ... ON DATABASE, the event timing and events list, and an
 * EXTERNAL NAME assembly.class.method clause, optionally wrapped in EXEC sp_executesql. It then
 * writes ownership, permissions and extended properties. The existence check looks for a CLR
 * trigger with a database-level parent. Assembly and EXECUTE AS settings are kept as serialized
 * properties.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
	public class Sql2005CLRDDLTrigger : Sql2005DDLTrigger, ISql2005CLRTrigger, ISql2005AssemblyModule
	{
		private Sql2005Assembly assembly = null;
		private bool nullOnNullInput = false;
		private int executeAsPrincipalId;
		/// <summary>
		/// Here the attribute sits on the field, while the ExecuteAsPrincipalName property carries
		/// none.
		/// </summary>
		[XmlSerializable]
		private string executeAsPrincipalName = null;
		private int assemblyId = -1;
		private string assemblyName = String.Empty;
		private string assemblyClass = String.Empty;
		private string assemblyMethod = String.Empty;

		internal Sql2005CLRDDLTrigger():base()
		{
			// Fixes the target written after ON in CREATE TRIGGER.
			this.ParentQualifiedName = "DATABASE";
			this.ObjectClassCodeEx = 2UL;
			this.InitOrder();
		}
		
		public override string ExistsStatement
		{
			get
			{
				// The match is by Name only. Type TA marks an assembly (CLR) trigger, and
				// parent_class 0 means the trigger is database-level.
				return string.Format(
					"EXISTS(SELECT * FROM sys.triggers WHERE [name] = N{0} AND [type]=N'TA' AND [parent_class]=0)", 
					this.Formater.SqlQuoted(this.Name));
			}
		}
		
		public override bool ScriptCreate(StreamWriter script)
		{
			// Skipped system objects, options that turn off triggers and procedures, and targets
			// below Sql2005 all produce no output but return true.
			if(this.StopScriptSystemObject || this.Formater.Options.DontScriptTriggersAndProcedures)
				return true;
			
			if(this.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005)
				return true;

			script.Write(this.Formater.ProcessSummary(ScriptActionType.Create, this));
			ScriptCheckBeforeCreate(script);
			if(this.Formater.Options.ScriptType != ObjectScriptType.Parser && this.Formater.Options.CheckForExistence)
				script.Write("EXEC sp_executesql N'\r\n");
			script.Write("CREATE TRIGGER {0}{1}", this.QualifiedName, this.Formater.Cr);
			script.Write("{0}ON {1}{2}", this.Formater.Tab, this.ParentQualifiedName, this.Formater.Cr);
			// The placeholders are {0} tab, {1} event time, {2} events list and {3} line break.
			// The output is Tab+EventTime+Cr, then Tab+Tab+EventsList+Cr.
			script.Write("{0}{1}{3}{0}{0}{2}{3}", 
				this.Formater.Tab, 
				this.EventTime, 			
				this.EventsList, 
				this.Formater.Cr);
			
			// For a system object with any name missing, each empty part becomes [Unknown] so the
			// three-part name stays complete. For example, an empty method gives
			// <assembly>.<class>.[Unknown].
			if(this.IsSystemObject && (this.AssemblyName.Length == 0 || this.AssemblyClass.Length == 0 || this.AssemblyMethod.Length == 0))
				script.Write("AS{0}{1}EXTERNAL NAME {2}.{3}.{4}", new object[]{this.Formater.Cr, this.Formater.Tab, this.AssemblyName.Length > 0 ? this.Formater.SquareQuoted(this.AssemblyName) : "[Unknown]", this.AssemblyClass.Length > 0 ? this.Formater.SquareQuoted(this.AssemblyClass) : "[Unknown]", this.AssemblyMethod.Length > 0 ? this.Formater.SquareQuoted(this.AssemblyMethod) : "[Unknown]"});
			else
				script.Write("AS{0}{1}EXTERNAL NAME {2}.{3}.{4}", new object[]{this.Formater.Cr, this.Formater.Tab, this.Formater.SquareQuoted(this.AssemblyName), this.Formater.SquareQuoted(this.AssemblyClass), this.Formater.SquareQuoted(this.AssemblyMethod)});
			if(this.Formater.Options.ScriptType != ObjectScriptType.Parser && this.Formater.Options.CheckForExistence)
				script.Write("\r\n'");
			script.Write(this.Formater.Delimiter);
			script.Flush();


			// Ownership, permissions and extended properties follow the delimiter as separate
			// statements.
			this.AlterAuthorization(script);
			this.ScriptCreatePermissions(script);
			this.CreateExProperties(script);
			return true;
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


		[XmlSerializable]
		public bool NullOnNullInput
		{
			get { return this.nullOnNullInput; }
			set { this.nullOnNullInput = value; }
		}

		[XmlSerializable]
		public int ExecuteAsPrincipalId
		{
			get { return this.executeAsPrincipalId; }
			set { this.executeAsPrincipalId = value; }
		}

		public string ExecuteAsPrincipalName
		{
			get { return this.executeAsPrincipalName; }
			set { this.executeAsPrincipalName = value; }
		}
	}
}
