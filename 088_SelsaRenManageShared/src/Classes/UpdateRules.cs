// Used by the console's start and upgrade: rebuilds the health check rules file the checks read
// (the default rules with the user's own) through RunRulesUtils.
using SelsaRen.Manage.Shared.RunRules;

namespace SelsaRen.Manage.Shared.Classes
{
    public static class UpdateRules
    {
        public static void Update()
        {
            RunRulesUtils.Instance.GetAllHealthCheckRulesFilePath();
        }

        public static void UpgradeRules()
        {
            Update();
        }
    }
}
