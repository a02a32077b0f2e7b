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

		public override string ObjectClassName
		{
			get { return "ServerRole"; }
		}
	}
}
