using SelsaRen.Comply.Gui.Alerting.Models;
using SelsaRen.Comply.Shared.Alerts;

namespace SelsaRen.Comply.Gui.Alerting.AlertEditor.Actions
{
    /// <summary>
    /// The alert editor's actions page: how the alert informs (the report options' notification flags) and whom it mails.
    /// </summary>
    public class ActionsViewModel : AlertEditorBaseViewModel
    {
        private const string EmailError = "Enter the address to send the email to.";

        public ActionsViewModel(AlertViewModel model, SystemSettingsViewModel systemSettingsModel)
        {
            Model = model;
            SystemSettingsModel = systemSettingsModel;
        }

        public AlertViewModel Model { get; set; }

        public SystemSettingsViewModel SystemSettingsModel { get; set; }

        public bool ThroughGui
        {
            get { return GetOption(InformMe.ThroughGui); }
            set { SetOption(InformMe.ThroughGui, value, "ThroughGui"); }
        }

        public bool WithBalloon
        {
            get { return GetOption(InformMe.WithBalloon); }
            set { SetOption(InformMe.WithBalloon, value, "WithBalloon"); }
        }

        public bool ThroughEventLog
        {
            get { return GetOption(InformMe.ThroughEventLog); }
            set { SetOption(InformMe.ThroughEventLog, value, "ThroughEventLog"); }
        }

        public bool ByEmail
        {
            get { return GetOption(InformMe.ByEmail); }
            set
            {
                SetOption(InformMe.ByEmail, value, "ByEmail");
                IsEmailValid();
            }
        }

        public string EmailTo
        {
            get { return Model.Alert.ReportOptions.EmailTo; }
            set
            {
                Model.Alert.ReportOptions.EmailTo = value;
                IsEmailValid();
                OnPropertyChanged("EmailTo");
                Model.OnPropertyChanged("Description");
            }
        }

        public override bool IsValid
        {
            get { return IsEmailValid(); }
        }

        private bool GetOption(InformMe option)
        {
            return (Model.Alert.ReportOptions.NotificationOptions & option) == option;
        }

        private void SetOption(InformMe option, bool value, string propertyName)
        {
            var options = Model.Alert.ReportOptions;
            options.NotificationOptions = value ? options.NotificationOptions | option : options.NotificationOptions & ~option;
            OnPropertyChanged(propertyName);
            Model.OnPropertyChanged("Description");
        }

        private bool IsEmailValid()
        {
            return Check(!ByEmail || !string.IsNullOrWhiteSpace(EmailTo), "EmailTo", EmailError);
        }
    }
}
