// Stand-in for the Telerik WPF controls library (not served): the dialog window, a plain WPF window.
using System.Windows;

namespace Telerik.Windows.Controls
{
    public class RadWindow : Window
    {
    }
}
