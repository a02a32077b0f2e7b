/*
 * Persistence and transfer shape of a monitor user, holding permissions both as a JSON string and
 * as a lazily parsed list of Guids. The UserPermissions property and Permissions<T>() share the
 * two backing fields: reading the string re-serializes any parsed list, and writing it discards
 * that list.
 */
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace SelsaRen.Monitor.Shared
{
	[Serializable]
	[DataContract]
	public sealed class MonitorUser : MonitorPoco<MonitorUser>
	{
		private string m_jsonPermission;

		private List<Guid> m_permission;

		/// <summary>
		/// Id
		/// </summary>
		[DataMember()]
		public override Guid Id { get; set; }

		/// <summary>
		/// Username.
		/// </summary>
		[DataMember()]
		[Updatable()]
		public string Username { get; set; }

		/// <summary>
		/// Password.
		/// </summary>
		[DataMember()]
		[Updatable()]
		public string Password { get; set; }

		[DataMember()]
		public string ParentUser { get; set; }

		[DataMember()]
		[Updatable()]
		public UserRole Role { get; set; }

		[DataMember()]
		[Updatable()]
		public string HashCode { get; set; }

		[DataMember()]
		[Updatable()]
		public string Options { get; set; }

		[DataMember()]
		[Updatable()]
		public string UserPermissions
		{
			get
			{
				// Once the list has been parsed, every read serializes it again, so edits made to
				// the list returned by Permissions<T>() reach the stored JSON and UserHashCode.
				if(m_permission != null)
				{
					m_jsonPermission = m_permission.ToJson();
				}

				return m_jsonPermission;
			}
			set
			{
				m_jsonPermission = value;
				// Dropping the parsed list makes the next Permissions<T>() call parse the newly
				// set JSON instead of returning the old list.
				m_permission = null;
			}
		}

		/// <summary>
		/// Returns user permissions as object of type T.
		/// </summary>
		public T Permissions<T>() where T: List<Guid>
		{
			if(m_permission == null)
			{
				m_permission = m_jsonPermission.FromJson<T>();
			}

			return m_permission as T;
		}

		public string UserHashCode()
		{
			// Concatenates Id, Username, Password, ParentUser, Role and the current permissions
			// JSON, encrypts that text and Base64-encodes the bytes, so a change to any of these
			// fields changes the result.
			return Convert.ToBase64String(AesPasswordEncryption.EncryptStringToBytes("" + Id + Username + Password + ParentUser + Role + UserPermissions));
		}

		public string GetDefaultUserOptions()
		{
			return @"<?xml version=""1.0"" encoding=""utf-16""?><UserOptions xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""><Theme>Light</Theme><MediumAlertsShown>true</MediumAlertsShown><LowAlertsShown>true</LowAlertsShown><NoAlertsShown>true</NoAlertsShown><DisabledServersShown>true</DisabledServersShown><OfflineServersShown>true</OfflineServersShown><SortedBySeverity>true</SortedBySeverity><IdleTimeout>15</IdleTimeout></UserOptions>";
		}

		public static string TABLE_NAME = "SelsaRen.MonitorUsers";
	}
}
