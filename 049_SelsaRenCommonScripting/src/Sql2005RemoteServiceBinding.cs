/*
 * Represents a server-scoped Service Broker remote service binding and scripts its CREATE and DROP
 * statements for 2005 and later. The remote user is held either as a principal object or as a
 * serialized name, and the object's name wins when present. ScriptCreate adds AUTHORIZATION and
 * WITH USER clauses only when their names are non-empty, then calls the base create. Existence is
 * checked by plain name in sys.remote_service_bindings.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
	public class Sql2005RemoteServiceBinding : Sql2005ServerScopedObject
	{
		private string remoteServiceName = string.Empty;
		/// <summary>
		/// The ids start at -1 until they are set.
		/// </summary>
		private int serviceContractId = -1;
		private int remotePrincipalId = -1;
		[XmlSerializable]
		private string remotePrincipalName;
		private bool isAnonymousOn;
		private ISql2005DatabasePrincipal remotePrincipal;

		public Sql2005RemoteServiceBinding()
		{
			objectClass = SqlObjClass.RemoteServiceBinding;
			InitOrder();
		} //Sql2005RemoteServiceBinding

		[XmlSerializable]
		public string RemoteServiceName
		{
			get
			{
				return remoteServiceName;
			}
			set
			{
				remoteServiceName = value;
			}
		} //RemoteServiceName
		
		[XmlSerializable]
		public int ServiceContractId
		{
			get
			{
				return serviceContractId;
			}
			set
			{
				serviceContractId = value;
			}
		} //ServiceContractId
		
		[XmlSerializable]
		public int RemotePrincipalId
		{
			get
			{
				return remotePrincipalId;
			}
			set
			{
				remotePrincipalId = value;
			}
		} //RemotePrincipalId
		
		[XmlSerializable]
		public bool IsAnonymousOn
		{
			get
			{
				return isAnonymousOn;
			}
			set
			{
				isAnonymousOn = value;
			}
		} //IsAnonymousOn
		
		public ISql2005DatabasePrincipal RemotePrincipal
		{
			get
			{
				return remotePrincipal;
			}
			set
			{
				remotePrincipal = value;
			}
		} //RemotePrincipal
		
		public string RemotePrincipalName
		{
			get
			{
				// Same fallback as the queue's principal name: the object's name first, then the
				// stored name, then an empty string.
				return remotePrincipal == null ? this.remotePrincipalName ?? string.Empty : remotePrincipal.Name;
			}
			set
			{
				if(remotePrincipal == null)
				{
					this.remotePrincipalName = value;
				}
			}
		} //RemotePrincipalName

		public override SqlObjClass ObjectClass
		{
			get
			{
				return SqlObjClass.RemoteServiceBinding;
			}
		} //ObjectClass

		public override string ObjectClassName
		{
			get
			{
				return "Remote Service Binding";
			}
		} //ObjectClassName

		public override bool ScriptCreate(StreamWriter script)
        {
            // The Parser script type skips creation entirely; ScriptDrop has no such check.
            if (Formater.Options.ScriptType == ObjectScriptType.Parser) return true;
			if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005)
			{
				return true;
			}
            script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
			ScriptCheckBeforeCreate(script);
			script.Write("CREATE REMOTE SERVICE BINDING {0}", QualifiedName);
			// AUTHORIZATION appears only when an owner name is known.
			if (!String.IsNullOrEmpty(this.OwningPrincipalName))
			{
				script.Write("{0}{1}AUTHORIZATION {2}", Formater.Cr, Formater.Tab, Formater.SquareQuoted(OwningPrincipalName));
			}
			script.Write("{0}{1}TO SERVICE {2}", Formater.Cr, Formater.Tab, Formater.SqlQuoted(this.RemoteServiceName));
			// USER and ANONYMOUS are written together. Without a remote principal name,
			// IsAnonymousOn is not scripted at all.
			if (!String.IsNullOrEmpty(this.RemotePrincipalName))
			{
				script.Write("{0}{1}WITH USER = {2}, ANONYMOUS = {3}", 
					Formater.Cr, Formater.Tab, Formater.SquareQuoted(this.RemotePrincipalName),
					(this.IsAnonymousOn ? "ON" : "OFF"));
			}
			script.Write(Formater.Delimiter);
			script.Flush();
			return base.ScriptCreate(script);
		}


		public override string ExistsStatement
		{
			get
            {
				// The check uses Name rather than QualifiedName.
				string name = Formater.SqlQuoted(this.Name);
				return string.Format("EXISTS(SELECT * FROM sys.remote_service_bindings WHERE [name] = N{0})", name);
			}
		}

		public override bool ScriptDrop(StreamWriter script)
		{
			if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005)
			{
				return true;
			}
            // A false result from the base drop stops the DROP statement from being written.
            if (!base.ScriptDrop(script))
                return false;

            script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
            ScriptCheckBeforeDrop(script);
			script.Write("DROP REMOTE SERVICE BINDING {0}", QualifiedName);
			script.Write(Formater.Delimiter);
			script.Flush();
			return true;
		}

	}
}
