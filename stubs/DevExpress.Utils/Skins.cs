// Stand-in for DevExpress.Skins and DevExpress.LookAndFeel: one "skin" that maps colours to the system colours.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle
    {
        Flat,
        UltraFlat,
        Style3D,
        Office2003,
        Skin
    }

    public class UserLookAndFeel : DevExpress.Skins.ISkinProvider
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        private string m_skinName = "Visual Studio 2013 Light";

        public UserLookAndFeel ActiveLookAndFeel { get { return this; } }
        public string SkinName { get { return m_skinName; } set { SetSkinStyle(value); } }
        public string ActiveSkinName { get { return m_skinName; } }
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }
        public Color SkinMaskColor { get; set; }
        public Color SkinMaskColor2 { get; set; }
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;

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
        public SkinPaddingEdges ContentMargins { get; } = new SkinPaddingEdges();
    }

    public class SkinPaddingEdges
    {
        public int Top { get; set; }
        public int Bottom { get; set; }
        public int Left { get; set; }
        public int Right { get; set; }
    }

    public class SkinColor
    {
        public Color BackColor { get; set; } = SystemColors.Control;
        public Color ForeColor { get; set; } = SystemColors.ControlText;
        public Color SolidImageCenterColor { get; set; } = SystemColors.Control;
    }

    public partial class Skin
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

    public static class RibbonSkins
    {
        public const string SkinStatusBarBackground = "StatusBarBackground";
        public const string SkinStatusBarFormBackground = "StatusBarFormBackground";
        private static readonly Dictionary<string, Skin> s_skins = new Dictionary<string, Skin>();

        /// <summary>One ribbon skin per skin name, so changes to its elements last.</summary>
        public static Skin GetSkin(UserLookAndFeel lookAndFeel)
        {
            string name = (lookAndFeel ?? UserLookAndFeel.Default).ActiveSkinName ?? string.Empty;
            Skin skin;
            if (!s_skins.TryGetValue(name, out skin))
                s_skins[name] = skin = new Skin(name);
            return skin;
        }
    }

}

namespace DevExpress.LookAndFeel
{
    /// <summary>The application's default look and feel, as a component a form holds.</summary>
    public class DefaultLookAndFeel : System.ComponentModel.Component
    {
        public DefaultLookAndFeel() { }
        public DefaultLookAndFeel(System.ComponentModel.IContainer container) { container?.Add(this); }
        public UserLookAndFeel LookAndFeel => UserLookAndFeel.Default;
    }
}

namespace DevExpress.Skins
{
    /// <summary>The skin registry: the stand-in has its one skin, so enabling form skins and registering skin assemblies change nothing.</summary>
    public class SkinManager
    {
        public static SkinManager Default { get; } = new SkinManager();

        public static bool AllowFormSkins { get; private set; }

        public static void EnableFormSkins() { AllowFormSkins = true; }

        public void RegisterAssembly(System.Reflection.Assembly assembly) { }
    }
}
