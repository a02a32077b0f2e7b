/*
 * One grid row for a wait: its name, value, count of values, category, average time and whether
 * help content exists.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.WaitStats
{
    public class WaitStatGridData
    {
        public string Name { get; set; }
        public double Value { get; set; }
        public int ValuesCount { get; set; }
        public string CategoryName { get; set; }
        public double AverageTime { get; set; }
        public bool HasHelpContent { get; set; }

    }
}
