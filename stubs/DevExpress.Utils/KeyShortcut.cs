// Stand-in for DevExpress.Utils key shortcuts and serializable appearances (not served by NuGet)
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; }
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
    }
}
