/*
 * Pairs a rule id, held here as a string, with a HasChildren flag.
 */
namespace SelsaRen.Manage.Shared.ViewModels.SettingsViewModels
{
   public class HealthCheckMyDefaultViewModel
    {
        public string RuleId { get; set; }

        public bool HasChildren { get; set; }
    }
}
