// Stand-in for the Telerik WPF controls library (not served): the Windows 8 theme.
namespace Telerik.Windows.Controls
{
    public class Windows8Theme : Theme
    {
    }
}
