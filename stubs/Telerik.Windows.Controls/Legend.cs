// Stand-in for the Telerik WPF controls library (not served): chart legend items.
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace Telerik.Windows.Controls.Legend
{
    public class LegendItem
    {
        public string Title { get; set; }

        public Brush MarkerFill { get; set; }

        public Brush MarkerStroke { get; set; }
    }

    public class LegendItemCollection : ObservableCollection<LegendItem>
    {
    }
}
