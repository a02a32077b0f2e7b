/*
 * Base class for SQL 2005 objects scoped above schemas. It holds the owning principal as a live
 * reference, with a stored id and name as fallbacks. It supplies the square-bracketed name and
 * owner name, and it writes ALTER AUTHORIZATION with the securable class prefix that matches the
 * object's class.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace SelsaRen.Common.Scripting
{
	public abstract class Sql2005ServerScopedObject : SqlObject, ISql2005ServerScopedObject
	{
		private ISql2005DatabasePrincipal owningPrincipal;
		private int principalId = -1;

		[XmlSerializableAttribute] private string owningPrincipalName;

		internal Sql2005ServerScopedObject() : base()
		{
		}

		#region ISql2005ServerScopedObject Members

		[XmlSerializableAttribute]
		public int PrincipalId
		{
			get
			{
				// An attached principal's id wins over the stored one.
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

				// The key is rebuilt whenever the owner reference changes.
				RebuildKey();
			}
		}

		public string OwningPrincipalName
		{
			get
			{
				if (OwningPrincipal != null)
					return OwningPrincipal.Name;

				return owningPrincipalName ?? string.Empty;
			}
			set
			{
				if (OwningPrincipal == null)
					owningPrincipalName = value;
			}
		}

		public string AuthorizationType
		{
			get
			{
				// Supplies the prefix for the ON clause. A route named r yields ON ROUTE::[r],
				// while classes not listed get no prefix and produce ON [r].
				switch (ObjectClass)
				{
					case SqlObjClass.RemoteServiceBinding:
						return "REMOTE SERVICE BINDING::";
					case SqlObjClass.XmlSchemaCollection:
						return "XML SCHEMA COLLECTION::";
					case SqlObjClass.Schema:
						return "SCHEMA::";
					case SqlObjClass.Route:
						return "ROUTE::";
					case SqlObjClass.FulltextCatalog:
						return "FULLTEXT CATALOG::";
					case SqlObjClass.Contract:
						return "CONTRACT::";
					case SqlObjClass.Service:
						return "SERVICE::";
					case SqlObjClass.MessageType:
						return "MESSAGE TYPE::";
					case SqlObjClass.Assembly:
						return "ASSEMBLY::";
					default:
						return String.Empty;
				}
			}
		}

		public virtual bool AlterAuthorization(StreamWriter script)
		{
			if (Formater.Options.IgnoreAuthorization) return true;
			
			if (!String.IsNullOrEmpty(OwningPrincipalName))
			{
				script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
				script.Write("ALTER AUTHORIZATION");
				// The prefix slot {3} comes before the name slot {2}.
				script.Write("{0}{1}ON {3}{2}", Formater.Cr, Formater.Tab, QualifiedName, this.AuthorizationType);
				script.Write("{0}{1}TO {2}", Formater.Cr, Formater.Tab, Formater.SquareQuoted(OwningPrincipalName));
				script.Write(Formater.Delimiter);
				script.Flush();
			}

			return true;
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

		internal string QualifiedOwningName
        {
            // Used for the AUTHORIZATION clause of CREATE statements; an empty owner name still
            // goes through SquareQuoted.
            get { return Formater.SquareQuoted(OwningPrincipalName); }
        }

		public override string QualifiedName
		{
			get
			{
				return Formater.SquareQuoted(Name);
			}
		}

	}
}
