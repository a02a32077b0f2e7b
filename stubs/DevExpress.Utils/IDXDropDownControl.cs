// Stand-in for the DevExpress drop-down contract (DevExpress.Utils, not served by NuGet): a menu a drop-down button opens at a screen point.
using System.Drawing;

namespace DevExpress.Utils
{
    public interface IDXDropDownControl
    {
        void ShowPopup(Point position);
    }
}
