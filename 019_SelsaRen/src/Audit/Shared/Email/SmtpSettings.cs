/*
 * Serializable SMTP configuration with preset profiles. Email and From keep backing fields, and
 * each setter rebuilds EmailFrom as "From <Email>": setting From to " Audit " and then Email to
 * "<user>" yields "Audit <user>". The password exists only in encrypted form through CryptoHelper.
 * The profiles override host, port, SSL or credentials on top of the constructor defaults.
 */
using System;
using System.Net.Mail;
using System.Runtime.Serialization;
using System.Security;
using System.Xml.Serialization;
using SelsaRen.Audit.Shared.Helpers;
using SelsaRen.Common.Logging;
using DataMemberAttribute = System.Runtime.Serialization.DataMemberAttribute;

namespace SelsaRen.Audit.Shared.Email
{
	#region Config classes


	[DataContract]
	public class SmtpSettings
	{
		/// <summary>
		/// Email and From are serialized through these private fields, because their public
		/// properties carry no DataMember.
		/// </summary>
		[DataMember]
		private string m_email;



		/// <summary>
		/// Serialized through the EmailFrom property, not through this field.
		/// </summary>
		private string m_emailFrom;



		[DataMember]
		private string m_from;

		/// <summary>
		/// Defaults: network delivery on port 25 without SSL, a 100000 ms timeout, no user name or
		/// password, and a new Id.
		/// </summary>
		public SmtpSettings()
		{
			PickupDirectoryLocation = null;
			EnableSSL = false;
			Timeout = 100000;
			DeliveryMethod = SmtpDeliveryMethod.Network;
			Password = null;
			UseDefaultCredentials = false;
			Port = 25;
			UserName = null;
			Id = Guid.NewGuid();
		}

		[DataMember]
		public SmtpDeliveryMethod DeliveryMethod { get; set; }

		public string Email
		{
			get
			{
				return m_email;
			}
			set
			{
				// Angle brackets and spaces are stripped from both ends, so " <user> " is stored
				// as "user". EmailFrom is rebuilt even when From is still null, which gives "
				// <user>".
				m_email = value.TrimStart(new[] { '<', ' ' }).TrimEnd(new[] { '>', ' ' });

				EmailFrom = String.Format("{0} <{1}>", m_from, m_email);
			}
		}


		[DataMember]
		public string EmailFrom
		{
			get
			{
				return m_emailFrom;
			}
			set
			{
				m_emailFrom = value;
			}
		}

		[DataMember]
		public bool EnableSSL { get; set; }

		[DataMember]
		public string EncryptedPassword { get; set; }

		public string From
		{
			get
			{
				return m_from;
			}
			set
			{
				m_from = value.Trim();
				EmailFrom = String.Format("{0} <{1}>", m_from, m_email);
			}
		}

		[DataMember]
		public string Host { get; set; }

		[DataMember]
		public Guid Id { get; set; }

		[DataMember]
		public string Name { get; set; }


		[XmlIgnore]
		public string Password
		{
			get
			{
				// Nothing plain is stored: reads decrypt EncryptedPassword, writes replace it, and
				// XmlIgnore keeps the plain text out of XML serialization.
				return CryptoHelper.Decrypt(EncryptedPassword);
			}
			set
			{
				EncryptedPassword = CryptoHelper.Encrypt(value);
			}
		}


		[DataMember]
		public string PickupDirectoryLocation { get; set; }
		[DataMember]
		public int Port { get; set; }
		[DataMember]
		public int Timeout { get; set; }
		[DataMember]
		public bool UseDefaultCredentials { get; set; }
		[DataMember]
		public string UserName { get; set; }

		public SmtpSettings Clone()
		{
			// A shallow copy; every member is a string, enum, number, bool or Guid, so the copy
			// shares nothing mutable.
			return (SmtpSettings)this.MemberwiseClone();
		}
	}
	#endregion

	#region Profiles


	[Serializable]
	public class SmtpSettingsGoogle : SmtpSettings
	{
		/// <summary>
		/// Profile that uses the sending address as user name, port 587 with SSL.
		/// </summary>
		public SmtpSettingsGoogle(string fromAddress, string password)
		{
			UserName = fromAddress;
			Password = password;
			Port = 587;
			Host = "smtp.gmail.com";
			EnableSSL = true;
		}
	}

	[Serializable]
	[DataContract]
	public class SmtpSettingsLocalhost : SmtpSettings
	{
		public SmtpSettingsLocalhost()
		{
			Host = "localhost";
		}
	}
	#endregion
}
