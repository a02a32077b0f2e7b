// Stand-in for DevExpress.Skins and DevExpress.LookAndFeel: one "skin" that maps colours to the system colours.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        private string m_skinName = "Visual Studio 2013 Light";

        public UserLookAndFeel ActiveLookAndFeel { get { return this; } }
        public string SkinName { get { return m_skinName; } set { SetSkinStyle(value); } }
        public string ActiveSkinName { get { return m_skinName; } }
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }

        public event EventHandler StyleChanged;

        public void SetSkinStyle(string skinName)
        {
            if (m_skinName == skinName)
                return;
            m_skinName = skinName;
            StyleChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace DevExpress.Skins
{
    using DevExpress.LookAndFeel;

    public class SkinElement
    {
        public string Name { get; }
        public SkinColor Color { get; } = new SkinColor();
        public SkinElement(string name) { Name = name; }
    }

    public class SkinColor
    {
        public Color BackColor { get; set; } = SystemColors.Control;
        public Color ForeColor { get; set; } = SystemColors.ControlText;
        public Color SolidImageCenterColor { get; set; } = SystemColors.Control;
    }

    public class Skin
    {
        private readonly Dictionary<string, SkinElement> m_elements = new Dictionary<string, SkinElement>();

        public string Name { get; }
        public Skin(string name) { Name = name; }

        public SkinElement this[string elementName]
        {
            get
            {
                SkinElement element;
                if (!m_elements.TryGetValue(elementName, out element))
                    m_elements[elementName] = element = new SkinElement(elementName);
                return element;
            }
        }

        /// <summary>Colours of this skin are the system colours.</summary>
        public Color TranslateColor(Color color)
        {
            return color.IsSystemColor ? Color.FromArgb(color.ToArgb()) : color;
        }

        public Color GetSystemColor(Color color) { return TranslateColor(color); }
    }

    public static class CommonSkins
    {
        public const string SkinForm = "Form";
        public const string SkinTextBorder = "TextBorder";
        public static Skin GetSkin(UserLookAndFeel lookAndFeel) { return new Skin((lookAndFeel ?? UserLookAndFeel.Default).ActiveSkinName); }
    }

}
