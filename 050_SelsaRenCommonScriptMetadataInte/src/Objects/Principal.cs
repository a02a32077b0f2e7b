/*
 * Holds one database principal's metadata: its names, security identifier, owning principal,
 * creation date, authentication type and encrypted-value flag. Callers fill it through the
 * properties. ResolveLinks then looks up the owning principal by name in the shared
 * DataObjectsStore to get its id and normalizes the authentication type. When the users table is
 * requested, SaveData copies the fields into slots 0 to 11 of the caller's row. The base class
 * registers the object under SqlTypes.User.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	internal class Principal :
		DataObject, IOwnerObject
	{

		private string m_principalType;

		private string m_schemaName;
		private string m_loginName;
		private string m_owningPrincipalName;
		private string m_defaultLanguageName;
		/// <summary>
		/// Starts as a one-byte array rather than null, so SaveData writes a non-null value even
		/// when no identifier was set.
		/// </summary>
		private byte[] m_sid = new byte[1];
		private int m_owningPrincipalId;
		private DateTime m_createDate = DateTime.Now;
		/// <summary>
		/// -1 marks an unset type. ResolveLinks turns every value other than 1 or 2 into 0.
		/// </summary>
		private int m_authenticationType = -1;
		private bool m_allowEncryptedValueModifications;

		public Principal(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.User)
		{
			m_loginName = string.Empty;
			m_schemaName = string.Empty;
			m_owningPrincipalId = 0;
			m_owningPrincipalName = string.Empty;
			m_allowEncryptedValueModifications = false;
		}

		/// <summary>
		/// PrincipalId and OwningPrincipalId read and write the same field, so setting either one
		/// changes both.
		/// </summary>
		public int PrincipalId
		{
			get { return m_owningPrincipalId; }
			set { m_owningPrincipalId = value; }
		}

		/// <summary>
		/// Shares m_owningPrincipalName with OwningPrincipalName, but this setter stores the value
		/// directly without going through ProcessStringField.
		/// </summary>
		public string PrincipalName
		{
			get { return m_owningPrincipalName; }
			set { m_owningPrincipalName = value; }
		}

		public string SchemaName
		{
			get
			{
				return m_schemaName;
			}
			set
			{
				m_schemaName = value;
			}
		}

		public string PrincipalType
		{
			get
			{
				return m_principalType;
			}
			set
			{
				m_principalType = value;
			}
		}

		public byte[] Sid
		{
			get
			{
				return m_sid;
			}
			set
			{
				m_sid = value;
			}
		}

		public string LoginName
		{
			get
			{
				return m_loginName;
			}
			set
			{
				m_loginName = value;
			}
		}

		public int OwningPrincipalId
		{
			get { return m_owningPrincipalId; }
			set { m_owningPrincipalId = value; }
		}

		public string OwningPrincipalName
		{
			get { return m_owningPrincipalName; }
			// The old and new values go through the base ProcessStringField with
			// SqlTypes.Principal before the result is stored.
			set { m_owningPrincipalName = ProcessStringField(SqlTypes.Principal, m_owningPrincipalName, value); }
		}

		public DateTime CreateDate
		{
			get { return m_createDate; }
			set
			{
				m_createDate = value;
			}
		}

		public int AuthenticationType
		{
			get
			{
				return m_authenticationType;
			}
			set
			{
				m_authenticationType = value;
			}
		}

		public string DefaultLanguageName
		{
			get { return m_defaultLanguageName; }
			set { m_defaultLanguageName = value; }
		}

		public bool AllowEncryptedValueModifications
		{
			get { return m_allowEncryptedValueModifications; }
			set { m_allowEncryptedValueModifications = value; }
		}

		/// <summary>
		/// If the owning principal is found, its Id replaces m_owningPrincipalId. If not, its name
		/// is recorded as a pending Principal dependency, and an error is saved only in generate
		/// mode. The returned flag is the base result alone, so a missing owner does not make this
		/// method report failure.
		/// </summary>
		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			var linksResolved = base.ResolveLinks(generate, dependentObjects);
			if (!string.IsNullOrEmpty(m_owningPrincipalName))
			{
				var principal = DataObjectsStore.FindObject(SqlTypes.Principal, m_owningPrincipalName);
				if (principal == null)
				{
					if (generate)
					{
						DataObjectsStore.SaveError(string.Format("{0} {1} ignored. Principal {2} not found.",
							ObjectClass, this, m_owningPrincipalName));
					}
					AddDependentObject(dependentObjects, SqlTypes.Principal, m_owningPrincipalName);
				}
				else
				{
					m_owningPrincipalId = principal.Id;
				}
			}

			// Type 1 checks the login name and type 2 checks the object's own Name. Either becomes
			// 3 when that name holds exactly one backslash. Any other starting value, including
			// the unset -1, becomes 0.
			switch (m_authenticationType)
			{
				case 1:
					{
						//if it's a windows login name, database principal could be created
						if (IsWindowsUserName(m_loginName))
						{
							m_authenticationType = 3;
						}
					}
					break;
				case 2:
					{
						if (IsWindowsUserName(Name))
						{
							m_authenticationType = 3;
						}
					}
					break;
				default:
					m_authenticationType = 0;
					break;
			}

			return linksResolved;
		}

		/// <summary>
		/// Writes the row only for SaveDataEnum.users and returns true. For any other table it
		/// leaves the array untouched and returns false.
		/// </summary>
		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.users)
			{
				values[0] = Id;
				values[1] = Name;
				values[2] = m_principalType;
				values[3] = m_sid;
				values[4] = m_loginName;
				values[5] = m_owningPrincipalId;
				values[6] = m_owningPrincipalName;
				values[7] = m_schemaName;
				values[8] = m_createDate;
				values[9] = m_authenticationType;
				values[10] = m_defaultLanguageName;
				values[11] = m_allowEncryptedValueModifications;
				return true;
			}
			return false;
		}

		/// <summary>
		/// True only for a non-empty name with exactly one backslash: "a\b" passes, while "a\b\c"
		/// and "ab" do not.
		/// </summary>
		private static bool IsWindowsUserName(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return false;
			}
			return name.Count(character => character == '\\') == 1;
		}
	}
}
