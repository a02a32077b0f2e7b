/*
 * SQL Server 2008 asymmetric key that adds a provider name. Create scripting writes only comment
 * lines describing the key, not a CREATE statement. The provider name also decides whether
 * ScriptRemoveProviderKey adds a REMOVE PROVIDER KEY clause.
 */
using System;
using System.IO;
using SelsaRen.Common;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Summary description for Sql2008AsymmetricKey.
	/// </summary>
	public class Sql2008AsymmetricKey : Sql2005AsymmetricKey, ISql2008ServerScopedObject
	{
		#region fields

		private string providerName = string.Empty;

		#endregion
		
		#region construction
		internal Sql2008AsymmetricKey()
		{
		}
		#endregion
		
		#region properties and methods

		[XmlSerializable]
		public string ProviderName
		{
			get { return providerName; }
			set { providerName = value; }
		}

		#region script

		/// <summary>
		/// Fills stream with script for create method.
		/// </summary>
		/// <param name="script">Output strem.</param>
		public override bool ScriptCreate(StreamWriter script)
		{
			// Every line written is a T-SQL comment, so running the output creates nothing. The
			// thumbprint goes through the formatter's value formatting.
			script.Write("--Can't script this {0}\r\n", this.ObjectClassName);
			script.Write("-- {0} {1}\r\n", this.ObjectClassName, this.QualifiedName);
			script.Write("-- Authorization: {0}\r\n", this.OwningPrincipalName);
			script.Write("-- Thumbprint: {0}\r\n", this.Formater.GetFormatedValue(this.Thumbprint));
			script.Write("-- Private Key Encryption Type: {0}\r\n", this.PvtKeyEncryptionTypeDesc);
			script.Write("-- Key algorithm: {0}\r\n", this.Algorithm);
			script.Write("-- Key length: {0}\r\n", this.KeyLength);
			script.Write("-- Provider: {0}\r\n", this.ProviderName);
			
			script.Flush();
			return true;
		}

		internal override void ScriptRemoveProviderKey(StreamWriter script)
		{
			// Nothing is written without a provider name. The clause starts with a space so it can
			// follow earlier text on the same line.
			if(this.providerName.Length > 0)
				script.Write(" REMOVE PROVIDER KEY");
		}

		#endregion
		#endregion

	}
}
