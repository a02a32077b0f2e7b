using System;
using SelsaRen.Comply.Gui.Alerting.Shared;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Gui.Resource
{
  /// <summary>
  /// Asks the central service to collect the servers' logs and reports its progress messages.
  /// </summary>
  public class ResourceControlViewModel : BaseViewModel<ResourceControlViewModel, MainViewModel>
  {
    public event EventHandler<LogsCollectionProgressEventArgs> LogsReceived;

    public ResourceControlViewModel(MainViewModel mainModel) : base(mainModel)
    {
    }

    public async void StartLogCollection()
    {
      if (MainProgram.CommunicationManager != null)
      {
        MainProgram.CommunicationManager.MessageReceived -= CommunicationManager_MessageReceived;
        MainProgram.CommunicationManager.MessageReceived += CommunicationManager_MessageReceived;
      }

      var reply = await SendMessageAsync(new CommLogsInitiateCollecting());
      if (!reply.Success)
      {
        OnLogsReceived(new LogsCollectionProgressEventArgs(true, null));
      }
    }

    private void CommunicationManager_MessageReceived(object sender, SendMessageEventArgs e)
    {
      var progress = e.Message as CommLogsCollectingProgress;
      if (progress != null)
      {
        OnLogsReceived(new LogsCollectionProgressEventArgs(progress.IsFinished, progress.RemainingServers));
      }
    }

    private void OnLogsReceived(LogsCollectionProgressEventArgs e)
    {
      if (LogsReceived != null)
        LogsReceived(this, e);
    }
  }
}
