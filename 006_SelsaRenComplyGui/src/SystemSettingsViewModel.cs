using SelsaRen.Comply.Shared.Settings;

namespace SelsaRen.Comply.Gui
{
  public class SystemSettingsViewModel : BaseViewModel<SystemSettingsViewModel, MainViewModel>
  {
    public SystemSettingsViewModel(MainViewModel mainModel, SystemSettings systemSettings) : base(mainModel)
    {
      SystemSettings = systemSettings;
    }

    public SystemSettings SystemSettings { get; private set; }
  }
}
