/*
 * Holds a certificate's catalog properties as a server-scoped object. CREATE is not reproduced:
 * ScriptCreate writes only comment lines describing the owner, subject, validity dates, issuer,
 * private-key encryption and begin-dialog state, then returns true. DROP runs the base drop first
 * and, if that succeeds, writes the summary, DROP CERTIFICATE and the delimiter.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
	public class Sql2005Certificate : Sql2005ServerScopedObject
	{
		private string pvtKeyEncryptionType = string.Empty;
		private bool isActiveForBeginDialog = false;
		private string issuerName = string.Empty;
		private string certSerialNumber = string.Empty;
		private string subject = string.Empty;
		/// <summary>
		/// Both dates stay DateTime.MinValue until set, and ScriptCreate prints them as they are.
		/// </summary>
		private DateTime expiryDate = DateTime.MinValue;
		private DateTime startDate = DateTime.MinValue;
		private string attestedBy = string.Empty;

		public Sql2005Certificate():base()
		{
			this.objectClass = SqlObjClass.Certificate;
			this.InitOrder();
		}

		public string PvtKeyEncryptionType
		{
			get { return this.pvtKeyEncryptionType; }
			set { this.pvtKeyEncryptionType = value; }
		}

		public bool IsActiveForBeginDialog
		{
			get { return this.isActiveForBeginDialog; }
			set { this.isActiveForBeginDialog = value; }
		}

		public string IssuerName
		{
			get { return this.issuerName; }
			set { this.issuerName = value; }
		}

		public string CertSerialNumber
		{
			get { return this.certSerialNumber; }
			set { this.certSerialNumber = value; }
		}

		public string Subject
		{
			get { return this.subject; }
			set { this.subject = value; }
		}

		public DateTime ExpiryDate
		{
			get { return this.expiryDate; }
			set { this.expiryDate = value; }
		}

		public DateTime StartDate
		{
			get { return this.startDate; }
			set { this.startDate = value; }
		}

		public string AttestedBy
		{
			get { return this.attestedBy; }
			set { this.attestedBy = value; }
		}


		public override string ObjectClassName
		{
			get{return "Certificate";}
		}
		
		public override SqlObjClass ObjectClass
		{
			get{return SqlObjClass.Certificate;}
		}

		public override bool ScriptCreate(StreamWriter script)
		{
			// Every line starts with --, so running the output executes nothing for this
			// certificate.
			script.Write("-- Can't script this {0}\r\n", ObjectClassName);
			script.Write("-- {0} {1}\r\n", ObjectClassName, QualifiedName);
			script.Write("-- Authorization: {0}\r\n", OwningPrincipalName);
			script.Write("-- Subject: {0}\r\n", Subject);
			// Dates are formatted through the writer's format provider, so their text follows that
			// provider's culture.
			script.Write("-- Start date: {0}\r\n", StartDate);
			script.Write("-- Expiry date: {0}\r\n", ExpiryDate);
			script.Write("-- Issuer: {0}\r\n", IssuerName);
			script.Write("-- Private key encryption: {0}\r\n", PvtKeyEncryptionType );			
			script.Write("-- Is Active for Begin Dialog: {0}\r\n", IsActiveForBeginDialog);
			// The attested-by line is written only when the value is non-null and non-empty.
			if (AttestedBy!= null && AttestedBy.Length > 0) script.Write("-- Attested by: {0}\r\n", AttestedBy);
			
			script.Flush();
			return true;
		}

		public override bool ScriptDrop(StreamWriter script)
		{
			// A false result from the base drop stops before anything here is written.
			if(!base.ScriptDrop(script))
				return false;
			script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
			script.Write("DROP CERTIFICATE {0}", QualifiedName);
			script.Write(Formater.Delimiter);
			script.Flush();
			return true;
		}
	}
}
