using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
	/// <summary>
	/// When a new AC package is available this message should be send to all instances.
	/// </summary>
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class CommPackageAvailableMessage : CommMessageBase
	{
		/// <summary>
		/// Only the file name is set here, and PackageData stays null until it is assigned.
		/// </summary>
		public CommPackageAvailableMessage(string packageFileName)
		{
			PackageFileName = packageFileName;
		}

		public CommPackageAvailableMessage()
		{
		}

		public byte[] PackageData { get; set; }
		public string PackageFileName { get; set; }
	}
}
