/*
 * View model for one status item, with a single action: removing its server. IsUpdating is raised
 * while the remove request runs. On success, the grandparent view model is removed from the main
 * model's AuditingServers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SelsaRen.Comply.Gui.Manage;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Gui.Status
{
	public class ItemStatusControViewModel : BaseViewModel<ItemStatusControViewModel, MainsStatusControlViewModel>
	{
		private bool m_isUpdating;

		public MainsStatusControlViewModel MainStatusModel
		{
			get {  return ParentModel; }
		}

		public ItemStatusControViewModel(MainsStatusControlViewModel mainStatusModel) : base(mainStatusModel){}

		public bool IsUpdating
		{
			get { return m_isUpdating; }
			set
			{
				m_isUpdating = value;
				OnPropertyChanged(p => p.IsUpdating);
			}
		}

		/// <summary>
		/// Returns the reply's error, which the caller can show; the server list is changed only
		/// when the reply reports success.
		/// </summary>
		public async Task<string> RemoveServer()
		{
			IsUpdating = true;
			ReplyMessage<CommInstanceRemoveMessage> message = await 
				SendMessageAsync(new CommInstanceRemoveMessage(ParentModel.ParentModel.ServerId), 300000);

			if (message.Success)
			{
				ParentModel.ParentModel.MainModel.AuditingServers.Remove(ParentModel.ParentModel as AuditingManageContainerViewModel);
			}

			IsUpdating = false;

			return message.Error;
		}
	}
}
