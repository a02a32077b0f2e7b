using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
	/// <summary>
	/// SMTP settings definition table.
	/// </summary>
	[Serializable]
	[DataContract]
	public sealed class MonitorSmtpSettings : MonitorPoco<MonitorSmtpSettings>
	{
		/// <summary>
		/// Id
		/// </summary>
		[DataMember()]
		public override Guid Id { get; set; }

		/// <summary>
		/// SMTP server host.
		/// </summary>
		[DataMember()]
		[Updatable()]
		public string Host { get; set; }

		/// <summary>
		/// SMTP server port.
		/// </summary>
		[DataMember()]
		[Updatable()]
		public int Port { get; set; }

		/// <summary>
		/// Enable SSL.
		/// </summary>
		[DataMember()]
		[Updatable()]
		public bool EnableSSL { get; set; }

		/// <summary>
		/// Credentials - user name.
		/// </summary>
		[DataMember()]
		[Updatable()]
		public string UserName { get; set; }

		/// <summary>
		/// Credentials - password.
		/// </summary>
		[DataMember()]
		[Updatable()]
		public string Password { get; set; }

		/// <summary>
		/// Use credentials as a sender of Email.
		/// </summary>
		[DataMember()]
		[Updatable()]
		public bool UseUsernameAsSender { get; set; }

		/// <summary>
		/// Sender address to use if the Credential username is not an valid Email address.
		/// </summary>
		[DataMember()]
		[Updatable()]
		public string SenderAddress { get; set; }

		/// <summary>
		/// Storage table for SMTP settings; Password is held as plain string data in this record.
		/// </summary>
		public static string TABLE_NAME = "SelsaRen.MonitorSmtpSettings";
	}
}
