using System;
using System.ServiceProcess;

namespace SelsaRen.Defrag.UI.Helpers
{
	/// <summary>
	/// Windows services of this machine.
	/// </summary>
	public static class ServiceHelper
	{
		/// <summary>A service of this name is installed when the service control manager answers its status.</summary>
		public static bool IsServiceInstalled(string serviceName)
		{
			try
			{
				using (var controller = new ServiceController(serviceName))
				{
					var status = controller.Status;
				}
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}
	}
}
