// Stand-in for the Telerik WPF controls library (not served): a control theme.
namespace Telerik.Windows.Controls
{
    public class Theme
    {
    }
}
