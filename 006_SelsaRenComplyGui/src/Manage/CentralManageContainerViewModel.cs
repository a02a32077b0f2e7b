/*
 * Viewmodel for a central server entry: it keeps the id, the configuration and only a
 * system-status child model, with no filter models and no status icon.
 */
using System.Windows.Media.Imaging;
using SelsaRen.Comply.Gui.SystemStatus;
using SelsaRen.Comply.Shared;

namespace SelsaRen.Comply.Gui.Manage
{
	public class CentralManageContainerViewModel : ManageContainerViewModel
	{
		public CentralManageContainerViewModel(MainViewModel mainViewModel, InstanceId serverId, Configuration configuration) : base(mainViewModel)
		{
			ServerId = serverId;
			Configuration = configuration;
			StatusContainerViewModel = new StatusContainerViewModel(this);
		}

		public override BitmapImage StatusImage
		{
			get{ return null; }
		}
	}
}
