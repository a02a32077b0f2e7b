// Used by the comparison details grids: one property difference, its name and both sides' values.
namespace SelsaRen.Manage.UI.Controls
{
    public class DifferenceDatasourceViewModel
    {
        public string Name { get; set; }
        public string Source { get; set; }
        public string Destination { get; set; }
    }
}
