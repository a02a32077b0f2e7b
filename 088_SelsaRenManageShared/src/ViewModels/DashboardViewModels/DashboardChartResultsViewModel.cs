/*
 * Plain counters for a dashboard chart: three level counts (High, Medium, Low) and four outcome
 * counts, all starting at zero.
 */
namespace SelsaRen.Manage.Shared.ViewModels.DashboardViewModels
{
    public class DashboardChartResultsViewModel
    {
        public int High { get; set; }
        public int Medium { get; set; }
        public int Low { get; set; }
        public int Pass { get; set; }
        public int Fail { get; set; }
        public int Error { get; set; }
        public int Ignored { get; set; }
    }
}
