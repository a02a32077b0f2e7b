/*
 * Creates four shared solid brushes from ARGB hex strings, and declares a view model that adds an
 * integer duration to what it inherits from TopQueryBase.
 */
using System.Windows.Media;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public static class MetroChartBrushes
    {
        /// <summary>
        /// Each string is parsed once, when the class is first used; ColorConverter returns object,
        /// hence the cast to Color.
        /// </summary>
        public static SolidColorBrush FirstBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF2B579A"));
        public static SolidColorBrush FoursBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFC0504D"));
        public static SolidColorBrush SecondBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF9BBB59"));
        public static SolidColorBrush ThirdBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFF79646"));
    }

    public class AverageDurationViewModel : TopQueryBase
    {
        public int Duration { get; set; }
    }
}
