// Stand-in for the Telerik WPF controls library (not served): the data filter's description of a filterable property.
namespace Telerik.Windows.Controls.Data.DataFilter
{
    public class ItemPropertyDefinition
    {
        public string PropertyName { get; set; }
    }
}
