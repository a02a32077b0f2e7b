/*
 * Holds the catalog attributes of a certificate and writes them as a twelve-value certificates
 * row; every other save kind writes nothing. As an IOwnerObject, its owner id and name can be
 * replaced by Authorization during link resolution.
 */
using System;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	class Certificate : DataObject, IOwnerObject
	{
		/// <summary>
		/// The private key encryption type defaults to MK, the other strings start empty, and the
		/// certificate starts active for BEGIN DIALOG.
		/// </summary>
		string pvt_key_encryption_type = "MK";
		string attested_by = string.Empty;
		string issuer_name = string.Empty;
		string cert_serial_number = string.Empty;
		string subject = string.Empty;
		bool is_active_for_begin_dialog = true;
		/// <summary>
		/// The owner defaults to id 1 named dbo until it is set or reassigned. The id and the name
		/// are set independently of each other.
		/// </summary>
		int principal_id = 1;
		/// <summary>
		/// Both dates default to the local time at construction.
		/// </summary>
		DateTime expiry_date = DateTime.Now;
		DateTime start_date = DateTime.Now;
		string principal_name = "dbo";

		public Certificate(DataObjectsStore dataObjectsStore) : base(dataObjectsStore, SqlTypes.Certificate)
		{
		}

		public string PvtKeyEncryptionType
		{
			get
			{
				return pvt_key_encryption_type;
			}
			set
			{
				pvt_key_encryption_type = value;
			}
		}

		public string IssuerName
		{
			get
			{
				return issuer_name;
			}
			set
			{
				issuer_name = value;
			}
		}

		public string CertSerialNumber
		{
			get
			{
				return cert_serial_number;
			}
			set
			{
				cert_serial_number = value;
			}
		}

		public string Subject
		{
			get
			{
				return subject;
			}
			set
			{
				subject = value;
			}
		}

		public string AttestedBy
		{
			get
			{
				return attested_by;
			}
			set
			{
				attested_by = value;
			}
		}

		public bool IsActiveForBeginDialog
		{
			get
			{
				return is_active_for_begin_dialog;
			}
			set
			{
				is_active_for_begin_dialog = value;
			}
		}

		public string PrincipalName
		{
			get
			{
				return principal_name;
			}
			set
			{
				// The new value passes through ProcessStringField together with the principal type
				// and the current name, and the result is what gets stored.
				principal_name = ProcessStringField(SqlTypes.Principal, principal_name, value);
			}
		}

		public int PrincipalId
		{
			get
			{
				return principal_id;
			}
			set
			{
				principal_id = value;
			}
		}

		public DateTime ExpiryDate
		{
			get
			{
				return expiry_date;
			}
			set
			{
				expiry_date = value;
			}
		}

		public DateTime StartDate
		{
			get
			{
				return start_date;
			}
			set
			{
				start_date = value;
			}
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.certificates)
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
}
