/*
 * Viewmodel for the aggregate entry covering all auditing servers. It takes a RootInstanceId as
 * its server id and builds a filter and a status model bound to itself.
 */
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using SelsaRen.Comply.Gui.Filter;
using SelsaRen.Comply.Gui.Status;
using SelsaRen.Comply.Shared;

namespace SelsaRen.Comply.Gui.Manage
{
	/// <summary>Viewmodel to display all auditing servers </summary>
	public class AllAuditingServersManageContainerViewModel : ManageContainerViewModel
	{
		public AllAuditingServersManageContainerViewModel(MainViewModel mainViewModel) : base(mainViewModel)
		{
			ServerId = new RootInstanceId();

			MainFilterModel = new MainFilterViewModel(this);
			MainStatusModel = new MainsStatusControlViewModel(this);
		}

		public override BitmapImage StatusImage
		{
			// The aggregate entry has no status icon.
			get { return null; }
		}
	}
}
