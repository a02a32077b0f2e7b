/*
 * Named entry with an int Duration and a double Percent.
 */
namespace SelsaRen.QueryExecutionPlan.ViewModel
{
   public class WaitTypesViewModel
    {
        public int Duration { get; set; }
        public string Name { get; set; }
        public double Percent { get; set; }
    }
}
