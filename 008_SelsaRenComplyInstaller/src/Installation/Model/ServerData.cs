/*
 * Holds a server name that is fixed at construction, a selection flag and the session last used to
 * connect; it is serializable.
 */
using System;
using SelsaRen.Common.Db;

namespace SelsaRen.Comply.Installer.Installation.Model
{
	[Serializable]
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class ServerData
	{
		public ServerData(string name)
		{
			ServerName = name;
		}
		public bool Selected { get; set; }
		public CurrentSession LastUsedConnection { get; set; }
		public string ServerName { get; private set; }
	}
}
