// Stand-in for the DevExpress XtraBars appearances (not served by NuGet): a bar's back colour goes to its ToolStrip; an item's normal appearance is kept.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public class BarAppearance
    {
        private readonly ToolStrip m_strip;
        internal BarAppearance(ToolStrip strip) { m_strip = strip; }
        public Color BackColor { get { return m_strip.BackColor; } set { m_strip.BackColor = value; } }
    }

    public class BarItemAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
        public AppearanceObject Hovered { get; } = new AppearanceObject();
        public AppearanceObject Pressed { get; } = new AppearanceObject();
        public AppearanceObject Disabled { get; } = new AppearanceObject();
    }
}
