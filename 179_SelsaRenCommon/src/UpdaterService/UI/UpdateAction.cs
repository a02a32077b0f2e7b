/*
 * Lists update choices: download through the updater or website, or cancel.
 */
namespace SelsaRen.Common.UpdaterService.UI 
{
	public enum UpdateAction
	{
		DownloadViaUpdater, DownloadViaWebSite, Cancel
	}
}
