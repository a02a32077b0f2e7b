using System;
using System.Xml.Serialization;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes.NewDataSources
{
	[Serializable]
	[XmlRoot("ServerInfo")]
	public class SqlServerInfo
	{
		/// <summary>
		/// Only this encrypted form is serialized; Password is XmlIgnore and is computed from it.
		/// </summary>
		[XmlAttribute("EncryptedPassword")]
		public string EncryptedPassword { get; set; }

		[XmlAttribute("Login")]
		public string Login { get; set; }

		[XmlIgnore]
		public string Password
		{
			get
			{
				try
				{
					// The getter passes the stored value through Crypto.Decrypt, reversing the
					// setter's Crypto.Encrypt; any failure returns an empty string.
					return Crypto.Decrypt(EncryptedPassword);
				}
				catch
				{
					return String.Empty;
				}
			}
			set
			{
				try
				{
					// If encryption throws, the old EncryptedPassword stays in place and the new
					// value is silently dropped.
					EncryptedPassword = Crypto.Encrypt(value);
				}
				catch
				{
				}
			}
		}

		[XmlAttribute("Name")]
		public string ServerName { get; set; }

		[XmlAttribute("TrustedConnection")]
		public bool TrustedConnection { get; set; }
	}
}
