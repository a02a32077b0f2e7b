using SelsaRen.Comply.Gui.Manage;

namespace SelsaRen.Comply.Gui.Status
{
	public class MainsStatusControlViewModel : BaseViewModel<MainsStatusControlViewModel, ManageContainerViewModel>
	{
		public MainsStatusControlViewModel(ManageContainerViewModel manageModel) : base(manageModel)
		{
			ItemsStatusModel = new ItemStatusControViewModel(this);
		}

		public ItemStatusControViewModel ItemsStatusModel { get; private set; }
	}
}
