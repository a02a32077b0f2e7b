using System.Collections.Generic;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.ServerScripting
{
	/// <summary>
	/// Server-level role object
	/// </summary>
	public class ServerRole : SqlObject
	{
		public ServerRole()
		{
			this.objectClass = SqlObjClass.ServerRole;
		}

		/// <summary>
		/// Names of the logins that are members of the role.
		/// </summary>
		public List<string> Logins { get; } = new List<string>();

		/// <summary>
		/// The role's description, as the server gives it.
		/// </summary>
		public string Description { get; set; }

		public override string ObjectClassName
		{
			get { return "ServerRole"; }
		}
	}
}
