/*
 * SQL Server 2008 credential that adds a last-modified date and an optional cryptographic
 * provider. Both MappedClassType and the create script depend on the provider name.
 */
using System;
using System.IO;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Summary description for Sql2008Credential.
	/// </summary>
	public class Sql2008Credential : Sql2005Credential, ISql2008ServerScopedObject
	{
		#region fields

		private DateTime dateLastModified;
		private string providerName = string.Empty;

		#endregion
		
		#region construction
		public Sql2008Credential()
		{
		}
		#endregion

		#region properties and methods
		[XmlSerializable]
		public DateTime DateLastModified
		{
			get{ return dateLastModified; }        
			set{ dateLastModified = value; }        
		}

		public string MappedClassType
		{
			// A null or empty provider name maps to "None", any other value to
			// "CryptographicProvider".
			get {return string.IsNullOrEmpty(this.providerName) ? "None" : "CryptographicProvider";}
		}

		[XmlSerializable]
		public string ProviderName
		{
			get{ return providerName; }        
			set{ providerName = value; }        
		}

		#region script

		protected override void ScriptCreateBody(StreamWriter script)
		{
			this.ScriptCheckBeforeCreate(script);

			script.Write("CREATE CREDENTIAL {0} WITH IDENTITY = {1}", this.QualifiedName, 
				this.Formater.SqlQuoted(this.Identity));
			
			// The FOR CRYPTOGRAPHIC PROVIDER line is added only when a provider name is set. The
			// provider name is written as is, while the identity is SQL-quoted.
			if(!string.IsNullOrEmpty(this.providerName))
				script.Write("{0}{1}FOR CRYPTOGRAPHIC PROVIDER {2}", this.Formater.Cr, 
					this.Formater.Tab, this.ProviderName);
			
			script.Write(this.Formater.Delimiter);
			

		}
		#endregion
		#endregion
	}
}
