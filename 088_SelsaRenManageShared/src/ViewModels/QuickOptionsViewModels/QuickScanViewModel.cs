/*
 * Plain options for a quick scan; the constructor does nothing, so every member starts at false,
 * zero or null. There are four Include flags and domain details: a CredentialsViewModel plus
 * separate DNS, User and Password strings. An IP range is held as two strings, a Port flag comes
 * with an int range, and WMI, SCM and SSRP are further flags.
 */
using SelsaRen.Manage.Shared.ViewModels.SettingsViewModels;

namespace SelsaRen.Manage.Shared.ViewModels.QuickOptionsViewModels
{
    public class QuickScanViewModel
    {
        public QuickScanViewModel()
        {
        }

        public bool IncludeSQLServer { get; set; }

        public bool IncludeSSAS { get; set; }

        public bool IncludeSSIS { get; set; }

        public bool IncludeSSRS { get; set; }


        public bool IsDomainChecked { get; set; }

        public CredentialsViewModel DomainDisplyName { get; set; }

        public string DNS { get; set; }

        public string User { get; set; }

        public string Password { get; set; }


        public bool IPChecked { get; set; }

        public string FromIP { get; set; }

        public string ToIP { get; set; }

        public bool Port { get; set; }

        public int PortFrom { get; set; }

        public int PortTo { get; set; }

        public bool WMI { get; set; }

        public bool SCM { get; set; }

        public bool SSRP { get; set; }
    }
}
