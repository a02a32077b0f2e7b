/*
 * Proxy, credential and start-up check settings for the updater. AppUpdaterEx stores its own copy
 * through the copy constructor and reads Proxy, DefaultCredentials, UserId, Password and Domain
 * from it to build its web proxy.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.UpdaterService
{
	[Serializable]
	public class UpdaterOptions
	{
		#region Lifecycle
		public UpdaterOptions()
		{
			DefaultCredentials = true;
			CheckAtStart = true;
		}

		public UpdaterOptions(UpdaterOptions uo)
		{
			CheckAtStart = uo.CheckAtStart;
			Proxy = uo.Proxy;
			Domain = uo.Domain;
			DefaultCredentials = uo.DefaultCredentials;
			UserId = uo.UserId;
			Password = uo.Password;
		}
		#endregion

		public bool CheckAtStart { get; set; }

		public bool DefaultCredentials { get; set; }

		public string Domain { get; set; }

		/// <summary>
		/// Password itself is left out of the XML and is written through this property instead,
		/// under the element name Password. DefaultValue makes the serializer omit the element when
		/// the value is empty.
		/// </summary>
		[DefaultValue("")]
		[XmlElement("Password")]
		public String EncryptedPassword
		{
			get
			{
				if (!String.IsNullOrEmpty(Password))
				{
					try
					{
						return Crypto2.Encrypt(Password);
					}
					catch (Exception)
					{
					}
				}

				return String.Empty;
			}
			set
			{
				if (!String.IsNullOrEmpty(value))
				{
					try
					{
						Password = Crypto2.Decrypt(value);
					}
					catch (Exception)
					{
						// A decryption failure leaves an empty password rather than throwing
						// during deserialization.
						Password = String.Empty;
					}
				}
				else
				{
					Password = String.Empty;
				}
			}
		}

		[XmlIgnore]
		public String Password { get; set; }

		public string Proxy { get; set; }

		public string UserId { get; set; }
	}
}
