// Stand-in for DevExpress skin colours (not served by NuGet): a skin's named colours are the system colours of the same name
using System;
using System.Drawing;

namespace DevExpress.Skins
{
    public static class CommonColors
    {
        public const string Control = "Control";
        public const string ControlText = "ControlText";
        public const string Window = "Window";
        public const string WindowText = "WindowText";
        public const string Highlight = "Highlight";
        public const string HighlightText = "HighlightText";
        public const string DisabledText = "GrayText";
    }

    public class SkinColors
    {
        public Color GetColor(string name)
        {
            KnownColor known;
            return Enum.TryParse(name, out known) ? Color.FromKnownColor(known) : Color.Empty;
        }
    }

    public partial class Skin
    {
        public SkinColors Colors { get; } = new SkinColors();
    }
}
