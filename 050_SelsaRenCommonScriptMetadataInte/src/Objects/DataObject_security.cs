/*
 * Holds certificate and credential metadata as DataObjects whose properties are set directly by
 * callers. SaveData writes each object as a positional row only when asked for its own row kind.
 * Neither class overrides ResolveLinks, and only the certificate's principal name goes through
 * ProcessStringField.
 */
using System;
using SelsaRen.Common.ScriptMetadata.Internal.Constants;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	/// <summary>
	/// Certificate metadata with defaults that apply when the parser does not set a value:
	/// principal id 1, principal name "dbo", and both dates set to the time the object was
	/// constructed.
	/// </summary>
	internal class Certificate : DataObject, IOwnerObject
	{
		private string pvt_key_encryption_type = "MK";
		private string attested_by = String.Empty;
		private string issuer_name = String.Empty;
		private string cert_serial_number = String.Empty;
		private string subject = String.Empty;
		private bool is_active_for_begin_dialog = true;
		private int principal_id = 1;
		private DateTime expiry_date = DateTime.Now;
		private DateTime start_date = DateTime.Now;
		private string principal_name = "dbo";

		public Certificate(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.Certificate)
		{
		}

		public string PvtKeyEncryptionType
		{
			get { return pvt_key_encryption_type; }
			set	{ pvt_key_encryption_type = value; }
		}

		public string IssuerName
		{
			get { return issuer_name; }
			set { issuer_name = value; }
		}

		public string CertSerialNumber
		{
			get { return cert_serial_number; }
			set	{ cert_serial_number = value; }
		}

		public string Subject
		{
			get { return subject; }
			set { subject = value; }
		}

		public string AttestedBy
		{
			get { return attested_by; }
			set { attested_by = value; }
		}

		public bool IsActiveForBeginDialog
		{
			get { return is_active_for_begin_dialog; }
			set { is_active_for_begin_dialog = value; }
		}

		public string PrincipalName
		{
			get { return principal_name; }
			// Passed through ProcessStringField as a principal reference. PrincipalId is set
			// separately, and setting the name does not change it.
			set { principal_name = ProcessStringField(SqlTypes.Principal, principal_name, value);}
        }

		public int PrincipalId
		{
			get { return principal_id; }
			set { principal_id = value; }
		}

		public DateTime ExpiryDate
		{
			get { return expiry_date; }
			set { expiry_date = value; }
		}

		public DateTime StartDate
		{
			get { return start_date; }
			set { start_date = value; }
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			// Fills twelve slots for the certificates row, ending with the principal name after
			// AttestedBy. Any other row kind returns false.
			if(saveDataEnum == SaveDataEnum.certificates)
			{
				values[0] = Id;
				values[1] = Name;
				values[2] = PrincipalId;
				values[3] = PvtKeyEncryptionType;
				values[4] = IsActiveForBeginDialog;
				values[5] = IssuerName;
				values[6] = CertSerialNumber;
				values[7] = Subject;
				values[8] = ExpiryDate;
				values[9] = StartDate;
				values[10] = AttestedBy;
				values[11] = PrincipalName;
				return true;
			}
			return false;
		}
	}

	internal class Credential : DataObject
	{
		/// <summary>
		/// Starts as null, unlike provider_name which starts empty, and SaveData writes whichever
		/// value is held.
		/// </summary>
		private string credential_identity;
		/// <summary>
		/// Both dates default to the time the object was constructed.
		/// </summary>
		private DateTime create_date = DateTime.Now;
		private DateTime modify_date = DateTime.Now;
		private string provider_name = string.Empty;

		public Credential(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.Credential)
		{
		}

		public string CredentialIdentity
		{
			get { return credential_identity; }
			set { credential_identity = value; }
		}

		public DateTime CreateDate
		{
			get { return create_date; }
			set { create_date = value; }
		}

		public DateTime ModifyDate
		{
			get { return modify_date; }
			set { modify_date = value; }
		}

		public string ProviderName
		{
			get { return provider_name; }
			set { provider_name = value; }
		}

		/// <summary>
		/// This returns true only for the credentials row, which is the only row it fills.
		/// </summary>
		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if(saveDataEnum == SaveDataEnum.credentials)
			{
				values[0] = Id;
				values[1] = Name;
				values[2] = CredentialIdentity;
				values[3] = CreateDate;
				values[4] = ModifyDate;
				values[5] = ProviderName;
				return true;
			}
			return false;
		}
    }
}
