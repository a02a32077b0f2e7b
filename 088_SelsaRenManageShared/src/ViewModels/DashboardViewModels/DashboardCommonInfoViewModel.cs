/*
 * One Property/Value text pair for lists of dashboard information.
 */
namespace SelsaRen.Manage.Shared.ViewModels.DashboardViewModels
{
    public class DashboardCommonInfoViewModel
    {
        public string Property { get; set; }

        public string Value { get; set; }
    }
}
