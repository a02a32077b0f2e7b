using SelsaRen.Comply.Gui.Alerting.Models;
using SelsaRen.Comply.Shared.Alerts;

namespace SelsaRen.Comply.Gui.Alerting.AlertEditor.Basic
{
    /// <summary>
    /// The alert editor's basic page: the alert's name, severity and whether it is enabled.
    /// </summary>
    public class BasicSettingsViewModel : AlertEditorBaseViewModel
    {
        private const string NameError = "Enter a name for the alert.";

        public BasicSettingsViewModel(AlertViewModel model)
        {
            Model = model;
        }

        public AlertViewModel Model { get; set; }

        public string Name
        {
            get { return Model.Name; }
            set
            {
                Model.Name = value;
                IsNameValid();
                OnPropertyChanged("Name");
            }
        }

        public Severity Severity
        {
            get { return Model.Alert.ReportOptions.Severity; }
            set
            {
                Model.Alert.ReportOptions.Severity = value;
                OnPropertyChanged("Severity");
                Model.OnPropertyChanged("Description");
            }
        }

        public bool Enabled
        {
            get { return Model.Enabled; }
            set
            {
                Model.Enabled = value;
                OnPropertyChanged("Enabled");
            }
        }

        public override bool IsValid
        {
            get { return IsNameValid(); }
        }

        private bool IsNameValid()
        {
            return Check(!string.IsNullOrWhiteSpace(Model.Name), "Name", NameError);
        }
    }
}
