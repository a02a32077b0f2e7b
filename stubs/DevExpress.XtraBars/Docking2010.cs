// Stand-in for the DevExpress dock panel header buttons and tabbed documents: header buttons are plain buttons in the panel's title.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Docking2010
{
    public enum ButtonStyle { PushButton, CheckButton }

    public interface IButton
    {
        string Caption { get; }
    }

    public class ButtonEventArgs : EventArgs
    {
        public ButtonEventArgs(IButton button) { Button = button; }
        public IButton Button { get; }
    }

    public delegate void ButtonEventHandler(object sender, ButtonEventArgs e);
}

namespace DevExpress.XtraBars.Docking2010.Views.Tabbed
{
    public class Document : Component, ISupportInitialize
    {
        public Document() { }
        public Document(IContainer container) { container?.Add(this); }
        public string Caption { get; set; }
        public string ControlName { get; set; }
        public Point FloatLocation { get; set; }
        public Size FloatSize { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class DocumentGroup : Component, ISupportInitialize
    {
        public DocumentGroup() { }
        public DocumentGroup(IContainer container) { container?.Add(this); }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraBars.Docking.Helpers
{
    public enum DockPanelInTabContainerTabRegion { Deny, DockImmediately, DockOnTimer }
    public enum ResizeDirection { None = 0, Left = 1, Top = 2, Right = 4, Bottom = 8, All = 15, VerticalSplitter = 16, HorizontalSplitter = 32, EastWest = Left | Right }
    public enum DockMode { Standard, VS2005 }
}

namespace DevExpress.XtraBars.Docking
{
    public class CustomHeaderButtonImageOptions
    {
        public Image Image { get; set; }
    }

    public class CustomHeaderButton : Docking2010.IButton
    {
        public CustomHeaderButton(string caption, bool visible, CustomHeaderButtonImageOptions imageOptions, Docking2010.ButtonStyle style, string toolTip, int width, bool enabled, SuperToolTip superTip, bool useCaption, bool isChecked, bool isLeft, SerializableAppearanceObject appearance, object tag, int groupIndex)
        {
            Caption = caption;
            Visible = visible;
            ImageOptions = imageOptions;
            SuperTip = superTip;
            Tag = tag;
        }

        public string Caption { get; }
        public bool Visible { get; set; }
        public CustomHeaderButtonImageOptions ImageOptions { get; }
        public SuperToolTip SuperTip { get; }
        public object Tag { get; set; }
    }

    /// <summary>The header buttons of a panel; each shows as a small button at the right of the panel's title.</summary>
    public class CustomHeaderButtonCollection : List<Docking2010.IButton>
    {
        private readonly DockPanel m_owner;

        internal CustomHeaderButtonCollection(DockPanel owner) { m_owner = owner; Owner = new HeaderButtonsPanel(this); }

        /// <summary>The panel's header buttons: its close and pin buttons, then the custom ones.</summary>
        public HeaderButtonsPanel Owner { get; }

        public new void AddRange(IEnumerable<Docking2010.IButton> buttons)
        {
            foreach (Docking2010.IButton button in buttons)
            {
                Add(button);
                m_owner.AddHeaderButton(button);
            }
        }
    }

    public class DockingOptions
    {
        public DefaultBoolean DockPanelInCaptionRegion { get; set; }
        public Helpers.DockPanelInTabContainerTabRegion DockPanelInTabContainerTabRegion { get; set; }
        public bool HideImmediatelyOnAutoHide { get; set; }
        public bool ShowCloseButton { get; set; } = true;
    }

    public class SizingEventArgs : CancelEventArgs
    {
        public SizingEventArgs(DockPanel panel, Size newSize) { Panel = panel; NewSize = newSize; }
        public DockPanel Panel { get; }
        public Size NewSize { get; }
    }

    public delegate void SizingEventHandler(object sender, SizingEventArgs e);
}

namespace DevExpress.XtraBars.Docking
{
    /// <summary>The buttons of a dock panel's header.</summary>
    public class HeaderButtonsPanel
    {
        private readonly CustomHeaderButtonCollection m_custom;
        private readonly HeaderButton[] m_own = { new HeaderButton("Close"), new HeaderButton("Pin") { IsChecked = false } };

        internal HeaderButtonsPanel(CustomHeaderButtonCollection custom) { m_custom = custom; }

        public List<HeaderButton> Buttons
        {
            get
            {
                var buttons = new List<HeaderButton>(m_own);
                foreach (Docking2010.IButton button in m_custom)
                    buttons.Add(new HeaderButton(button.Caption));
                return buttons;
            }
        }
    }

    /// <summary>A header button; a check button keeps its state and reports its changes.</summary>
    public class HeaderButton
    {
        private bool? m_isChecked;

        public HeaderButton(string caption) { Caption = caption; }

        public string Caption { get; }

        public bool? IsChecked
        {
            get { return m_isChecked; }
            set { m_isChecked = value; CheckedChanged?.Invoke(this, EventArgs.Empty); }
        }

        public event EventHandler CheckedChanged;
    }
}
