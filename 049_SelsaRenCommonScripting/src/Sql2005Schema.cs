/*
 * Scripts a SQL 2005 database schema: creation with an optional AUTHORIZATION clause, dropping,
 * and ownership changes. A fixed set of built-in names decides IsSystemObject. System schemas are
 * never dropped, and they are created outright only when the script is guarded by an existence
 * check. The owner comes from a live principal reference when one is attached, otherwise from a
 * stored name or the base Owner. The collection key is built from the object class and the name
 * only.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Xml.Serialization;
using System.IO;

namespace SelsaRen.Common.Scripting
{
	public class Sql2005Schema : SqlObject, ISql2005Schema
	{
		private ISql2005DatabasePrincipal owningPrincipal;
		private int principalId = -1;

		[XmlSerializableAttribute] private string owningPrincipalName;

		/// <summary>
		/// Holds 13 built-in schema and role names. Hashtable lookup on string keys is
		/// case-sensitive, so "DBO" is not treated as a system schema.
		/// </summary>
		private readonly Hashtable systemNames = new Hashtable(12);

		internal Sql2005Schema()
			: base()
		{
			objectClass = SqlObjClass.Schema;
			InitOrder();
			systemNames.Add("dbo", "dbo");
			systemNames.Add("guest", "guest");
			systemNames.Add("INFORMATION_SCHEMA", "INFORMATION_SCHEMA");
			systemNames.Add("sys", "sys");
			systemNames.Add("db_owner", "db_owner");
			systemNames.Add("db_accessadmin", "db_accessadmin");
			systemNames.Add("db_securityadmin", "db_securityadmin");
			systemNames.Add("db_ddladmin", "db_ddladmin");
			systemNames.Add("db_backupoperator", "db_backupoperator");
			systemNames.Add("db_datareader", "db_datareader");
			systemNames.Add("db_datawriter", "db_datawriter");
			systemNames.Add("db_denydatareader", "db_denydatareader");
			systemNames.Add("db_denydatawriter", "db_denydatawriter");
		}

		public override void RebuildKey()
		{
			// The middle part is empty because schemas have no parent scope; the owner does not
			// enter the key.
			objectKey = SqlObject.BuildCollectionKey(ObjectClass.ToString(), string.Empty, Name);
		}

		#region ISql2005Schema Members

		[XmlSerializableAttribute]
		public int PrincipalId
		{
			get
			{
				// An attached principal's id wins over the stored principalId.
				if (OwningPrincipal != null)
					return OwningPrincipal.Id;

				return principalId;
			}

			set
			{
				principalId = value;
			}
		}

		public ISql2005DatabasePrincipal OwningPrincipal
		{
			get
			{
				return owningPrincipal;
			}

			set
			{
				owningPrincipal = value;

				RebuildKey();
			}
		}

		public string OwningPrincipalName
		{
			get
			{
				if (OwningPrincipal != null)
					return OwningPrincipal.Name;

				// Falls back to the base Owner only when no name was stored; an empty stored name
				// is returned as is.
				return owningPrincipalName ?? base.Owner;
			}
			set
			{
				if (OwningPrincipal == null)
					owningPrincipalName = value;
			}
		}

		#endregion

		#region ISql2005Object Members
		public override string Owner
		{
			get
			{
				if (OwningPrincipal != null)
					return OwningPrincipal.Name;
				else
					return base.Owner;
			}

			set
			{
				base.Owner = value;
			}
		}

		#endregion

		public override string ObjectClassName
		{
			get
			{
				return "Schema";
			}
		}

		public override string QualifiedName
		{
			get
			{
				return Formater.SquareQuoted(Name);
			}
		}

		public override bool IsSystemObject
		{
			get
			{
				return systemNames.Contains(Name);
			}

			set
			{
				base.IsSystemObject = value;
			}
		}

		public override SqlObjClass ObjectClass
		{
			get { return SqlObjClass.Schema; }
		}

		public override bool ScriptCreate(StreamWriter script)
		{
            // Lower compatibility suppresses output only when the script targets SQL Server.
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 && IsScriptForSQLServer)
                return true;

			// System schemas already exist. A sync therefore only re-applies ownership, parser
			// output skips them, and any other script type goes on to a full CREATE only when it
			// is guarded by an existence check.
			if (IsSystemObject)
			{
				switch (Formater.Options.ScriptType)
				{
					case ObjectScriptType.Sync:
						AlterAuthorization(script);
						return base.ScriptCreate(script);
					case ObjectScriptType.Parser:
						return true;
				}

				if (!Formater.Options.CheckForExistence)
					return base.ScriptCreate(script);
			}

			script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
            ScriptCheckBeforeCreate(script);

            // The statement is built separately so it can be wrapped whole. CREATE SCHEMA must be
            // the first statement in its batch, so when an existence guard precedes it, it goes
            // through EncloseInExecuteSql; parser output never gets that wrapping.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("CREATE SCHEMA {0}", QualifiedName);
            if (!String.IsNullOrEmpty(OwningPrincipalName))
                sb.AppendFormat("\r\n{0}AUTHORIZATION {1}", Formater.Tab, Formater.SquareQuoted(OwningPrincipalName));

			if (Formater.Options.ScriptType != ObjectScriptType.Parser && Formater.Options.CheckForExistence)
				script.Write(Formater.EncloseInExecuteSql(sb.ToString()));
			else
				script.Write(sb.ToString());

			script.Write(Formater.Delimiter);
			script.Flush();

			return base.ScriptCreate(script);
		}

		public override string ExistsStatement
		{
			get
			{
				return string.Format(CultureInfo.InvariantCulture, "EXISTS(SELECT * FROM sys.schemas WHERE [name] = N{0})", Formater.SqlQuoted(Name));
			}
		}

		public override bool ScriptDrop(StreamWriter script)
		{
			if(Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 && IsScriptForSQLServer)
				return true;
			
			if(!base.ScriptDrop(script))
				return false;

            // The base check runs first; a system schema then produces no DROP but still reports
            // success.
            if (IsSystemObject)
                return true;

			script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
			ScriptCheckBeforeDrop(script);
			script.Write("DROP SCHEMA {0}", QualifiedName);
			script.Write(Formater.Delimiter);
			script.Flush();

			return true;
		}

		public virtual bool AlterAuthorization(StreamWriter script)
		{
			if (Formater.Options.IgnoreAuthorization) return true;

			if (!String.IsNullOrEmpty(OwningPrincipalName))
			{
				script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
				script.Write("ALTER AUTHORIZATION");
                // The format slots are out of order: the upper-cased class name goes before the
                // name, giving for example ON SCHEMA::[sales].
                script.Write("{0}{1}ON {3}::{2}", Formater.Cr, Formater.Tab, QualifiedName, this.ObjectClassName.ToUpperInvariant());
				script.Write("{0}{1}TO {2}", Formater.Cr, Formater.Tab, Formater.SquareQuoted(OwningPrincipalName));
				script.Write(Formater.Delimiter);
				script.Flush();
			}

			return true;
		}

	}
}
