using System;
using System.Xml.Serialization;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes.NewDataSources
{
	[Serializable]
	[XmlRoot("PackageInfo")]
	public class PackageInfo
	{
		public PackageInfo(string name, string password)
		{
			NameOrPath = name;
			Password = password;
		}

		//Needed for XML serialize
		public PackageInfo()
		{
		}

		/// <summary>
		/// Only the encrypted form is written to XML; Password is ignored by the serializer and
		/// derived from this value.
		/// </summary>
		[XmlAttribute("EncryptedPassword")]
		public string EncryptedPassword { get; set; }

		[XmlAttribute("NameOrPath")]
		public string NameOrPath { get; set; }

		[XmlIgnore]
		public string Password
		{
			get
			{
				try
				{
					// The getter passes the stored value through Crypto.Decrypt, reversing the
					// setter's Crypto.Encrypt; a failure yields an empty string rather than an exception.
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
					// A failed encryption is swallowed and leaves the previous EncryptedPassword
					// unchanged.
					EncryptedPassword = Crypto.Encrypt(value);
				}
				catch
				{
				}
			}
		}
	}
}
