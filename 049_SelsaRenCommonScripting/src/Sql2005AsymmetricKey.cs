/*
 * Holds an asymmetric key's catalog properties as a server-scoped object. CREATE is not
 * reproduced: ScriptCreate writes only SQL comment lines describing the owner, thumbprint,
 * private-key encryption, algorithm and length, then returns true. DROP calls the base drop first,
 * then writes DROP ASYMMETRIC KEY followed by a provider-key hook, which is empty here and can be
 * overridden, before the delimiter.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
	public class Sql2005AsymmetricKey : Sql2005ServerScopedObject
	{
		private string pvtKeyEncryptionType = string.Empty;
		private string pvtKeyEncryptionTypeDesc = string.Empty;
		private byte[] thumbprint = null;
		private string algorithm = string.Empty;
		private string algorithmDesc = string.Empty;
		private int keyLength = 0;
		private byte[] sid = null;
		private string stringSid = string.Empty;
		private byte[] publicKey = null;

		internal Sql2005AsymmetricKey():base()
		{
			this.objectClass = SqlObjClass.AsymmetricKey;
            this.InitOrder();
		}

		public string PvtKeyEncryptionType
		{
			get { return this.pvtKeyEncryptionType; }
			set { this.pvtKeyEncryptionType = value; }
		}

		public string PvtKeyEncryptionTypeDesc
		{
			get { return this.pvtKeyEncryptionTypeDesc; }
			set { this.pvtKeyEncryptionTypeDesc = value; }
		}

		public byte[] Thumbprint
		{
			get { return this.thumbprint; }
			set { this.thumbprint = value; }
		}

		public string Algorithm
		{
			get { return this.algorithm; }
			set { this.algorithm = value; }
		}

		public string AlgorithmDesc
		{
			get { return this.algorithmDesc; }
			set { this.algorithmDesc = value; }
		}

		public int KeyLength
		{
			get { return this.keyLength; }
			set { this.keyLength = value; }
		}

		public byte[] Sid
		{
			get { return this.sid; }
			set { this.sid = value; }
		}

		public string StringSid
		{
			get { return this.stringSid; }
			set { this.stringSid = value; }
		}

		public byte[] PublicKey
		{
			get { return this.publicKey; }
			set { this.publicKey = value; }
		}

		public override string ObjectClassName
		{
			get{return "Asymmetric Key";}
		}

		public override SqlObjClass ObjectClass
		{
			get{return SqlObjClass.AsymmetricKey;}
		}

		public override bool ScriptCreate(StreamWriter script)
		{
			// Every line starts with --, so running the output executes nothing for this key.
			script.Write("--Can't script this {0}\r\n", this.ObjectClassName);
			script.Write("-- {0} {1}\r\n", this.ObjectClassName, this.QualifiedName);
			script.Write("-- Authorization: {0}\r\n", this.OwningPrincipalName);
			script.Write("-- Thumbprint: {0}\r\n", this.Formater.GetFormatedValue(this.Thumbprint));
			script.Write("-- Private Key Encryption Type: {0}\r\n", this.PvtKeyEncryptionTypeDesc);
			script.Write("-- Key algorithm: {0}\r\n", this.Algorithm);
			script.Write("-- Key length: {0}\r\n", this.KeyLength);
			script.Flush();
			return true;
		}

		public override bool ScriptDrop(StreamWriter script)
		{
			// A false result from the base drop stops before anything here is written.
			if(!base.ScriptDrop(script))
				return false;
			script.Write(this.Formater.ProcessSummary(ScriptActionType.Drop, this));
			script.Write("DROP ASYMMETRIC KEY {0}", this.QualifiedName);
			// The hook runs after the key name and before the delimiter, so anything an override
			// writes becomes part of the same DROP statement.
			this.ScriptRemoveProviderKey(script);
			script.Write(this.Formater.Delimiter);
			script.Flush();
			return true;
		}
		
		//	Scripts provider key removal
		internal virtual void ScriptRemoveProviderKey(StreamWriter script)
		{
		}
	}
}
