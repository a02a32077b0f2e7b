/*
 * Wraps updater options and exposes their stored "don't show renewal" flag inverted, as a positive
 * show-notifications setting.
 */
namespace SelsaRen.Common.UI.Controls
{
    internal class UpdateOptionsVM
    {
        public UpdateOptionsVM(IUpdaterOptions options) => UpdaterOptions = options;

        public bool ShowRenewalNotifications
        {
            get => !UpdaterOptions.DontShowRenewal;
            // Setting true stores false, and reading inverts it back.
            set => UpdaterOptions.DontShowRenewal = !value;
        }


        public IUpdaterOptions UpdaterOptions { get; }
    }
}
