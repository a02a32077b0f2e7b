using System;
using SelsaRen.Common.Logging;
using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.Documenter.Classes.Objects.SharePoint
{
	/// <summary>
	/// SharePoint server connection
	/// </summary>
	public class SharePointServerConnection
	{
		/// <summary>
		/// Check if SharePoint installed
		/// </summary>
		/// <returns>True if installed, false if not installed</returns>
		public static bool IsSharePointInstalled()
		{
			bool isInstalled = false;
			try
			{
				// Any exception while reaching the local farm is treated the same as a missing
				// farm, so this method never throws and returns false in both cases.
				if (SPFarm.Local != null)
				{
					Logger.Info("SharePoint Farm was successfully detected!");
					isInstalled = true;
				}
				else
				{
					Logger.Error("SharePoint not installed on this machine.");
				}
			}
			catch (Exception exception)
			{
				Logger.Error("SharePoint not installed on this machine.");
				Logger.Exception(exception);
			}

			return isInstalled;
		}
	}
}
