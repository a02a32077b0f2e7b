// Stand-in for the DevExpress grid's embedded record navigator (XtraGrid, not served by NuGet): the stand-in grid shows none, its appearance is kept as set
using DevExpress.Utils;

namespace DevExpress.XtraGrid
{
    public class ControlNavigator
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}
