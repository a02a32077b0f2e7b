using System.Windows;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel
{
    /// <summary>
    /// Which side of its node a connector sits on.
    /// </summary>
    public enum ConnectorType
    {
        Undefined,
        Input,
        Output
    }

    /// <summary>
    /// An input or output point of a diagram node, with the connections attached to it.
    /// </summary>
    public class ConnectorViewModel : AbstractModelBase
    {
        private Point hotspot;
        private ImpObservableCollection<IConnectionViewModel> attachedConnections;

        public ConnectorViewModel(string name, double headerWidth)
        {
            Name = name;
            HeaderWidth = headerWidth;
        }

        public string Name { get; set; }

        public NodeViewModel ParentNode { get; set; }

        public ConnectorType Type { get; set; }

        public double HeaderWidth { get; set; }

        public double Width { get; set; }

        public double OffsetY { get; set; }

        public ImpObservableCollection<IConnectionViewModel> AttachedConnections
        {
            get { return attachedConnections ?? (attachedConnections = new ImpObservableCollection<IConnectionViewModel>()); }
        }

        /// <summary>
        /// Point in diagram space where the attached connections end.
        /// </summary>
        public Point Hotspot
        {
            get { return hotspot; }
            set
            {
                if (hotspot == value)
                {
                    return;
                }
                hotspot = value;
                OnPropertyChanged("Hotspot");
            }
        }
    }

    /// <summary>
    /// A connection (arrow) between an output connector and an input connector.
    /// </summary>
    public interface IConnectionViewModel
    {
        ConnectorViewModel SourceConnector { get; set; }

        ConnectorViewModel DestConnector { get; set; }

        double Thickness { get; }

        /// <summary>
        /// The points the arrow is drawn through, from source to destination.
        /// </summary>
        System.Collections.Generic.IList<Point> Points { get; }
    }
}
