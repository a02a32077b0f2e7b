/*
 * Reports whether a SharePoint farm is reachable from this machine by reading SPFarm.Local. It
 * returns true only when a farm object comes back. A null farm and any thrown exception both
 * return false and are logged as errors, the exception in full.
 */
using SelsaRen.Common.Logging;
using System;

namespace SelsaRen.Common.Documenter.SharePointGenerators
{
	public class SharePointServerConnection
	{
		public static bool IsSharePointInstalled()
		{
			bool isSharePointInstalled = false;

			try
			{
				if (Microsoft.SharePoint.Administration.SPFarm.Local != null)
				{
					Logger.Info("SharePoint Farm was successfully detected!");
					isSharePointInstalled = true;
				}
				else
				{
					Logger.Error("SharePoint not installed on this machine.");
				}
			}
			catch (Exception ex)
			{
				Logger.Error("SharePoint not installed on this machine.");
				Logger.Exception(ex);
			}

			return isSharePointInstalled;
		}
	}
}
