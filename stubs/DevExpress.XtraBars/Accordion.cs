// Stand-in for the DevExpress accordion navigation control (XtraBars, not served by NuGet): a list of elements, each a flat button that selects it
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Navigation
{
    public enum ElementStyle { Group, Item }
    public enum ScrollBarMode { Default, Auto, Hidden, Touch, ScrollButtons, ShowHoverScrollBar }
    public enum HeaderElementType { Text, Image, HeaderControl, ContextButtons, Expand, Indent }
    public enum HeaderElementAlignment { Left, Right }

    public class HeaderElementInfo
    {
        public HeaderElementInfo(HeaderElementType type) { Type = type; }
        public HeaderElementInfo(HeaderElementType type, HeaderElementAlignment alignment) : this(type) { Alignment = alignment; }
        public HeaderElementType Type { get; }
        public HeaderElementAlignment Alignment { get; }
    }

    public class HeaderElementInfoCollection : Collection<HeaderElementInfo>
    {
        public void AddRange(HeaderElementInfo[] items) { foreach (var i in items) Add(i); }
    }

    public class AccordionControlElement : System.ComponentModel.Component
    {
        public AccordionControlElement() { }
        public AccordionControlElement(ElementStyle style) { Style = style; }
        public string Name { get; set; }
        public string Text { get; set; }
        public ElementStyle Style { get; set; }
        public HeaderElementInfoCollection HeaderTemplate { get; } = new HeaderElementInfoCollection();
        public bool Expanded { get; set; }
        public object Tag { get; set; }
        public AccordionControlElementCollection Elements { get; } = new AccordionControlElementCollection();
        public bool HeaderVisible { get; set; } = true;
        public AccordionElementStateAppearances Appearance { get; } = new AccordionElementStateAppearances();
        public int HeaderIndent { get; set; }
        public bool Visible { get; set; } = true;
        /// <summary>The control the element is shown in (set when the control lays out its elements).</summary>
        public AccordionControl AccordionControl { get; internal set; }
        public System.Drawing.Image Image { get; set; }
        /// <summary>Kept as set: the header button sizes itself.</summary>
        public int Height { get; set; }
        public event EventHandler Click;
        internal void RaiseClick() => Click?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>A line between elements (shown as an empty element here).</summary>
    public class AccordionControlSeparator : AccordionControlElement
    {
    }


    public class AccordionElementStateAppearances
    {
        public DevExpress.Utils.AppearanceObject Normal { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject Hovered { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject Pressed { get; } = new DevExpress.Utils.AppearanceObject();
    }

    public class AccordionControlElementCollection : Collection<AccordionControlElement>
    {
        internal event Action Changed;
        public void AddRange(AccordionControlElement[] elements) { foreach (var e in elements) Add(e); Changed?.Invoke(); }
    }

    public class SelectedElementChangedEventArgs : EventArgs
    {
        public SelectedElementChangedEventArgs(AccordionControlElement element) { Element = element; }
        public AccordionControlElement Element { get; }
    }
    public delegate void SelectedElementChangedEventHandler(object sender, SelectedElementChangedEventArgs e);

    public class ElementClickEventArgs : EventArgs
    {
        public ElementClickEventArgs(AccordionControlElement element) { Element = element; }
        public AccordionControlElement Element { get; }
        /// <summary>Set by a handler to keep the element from being selected.</summary>
        public bool Handled { get; set; }
    }
    public delegate void ElementClickEventHandler(object sender, ElementClickEventArgs e);

    public class AccordionControl : FlowLayoutPanel, System.ComponentModel.ISupportInitialize
    {
        private AccordionControlElement m_selected;

        public AccordionControl()
        {
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
            AutoScroll = true;
            Elements.Changed += Build;
        }

        public AccordionControlElementCollection Elements { get; } = new AccordionControlElementCollection();
        public bool AllowItemSelection { get; set; }
        public bool ShowGroupExpandButtons { get; set; } = true;
        public ScrollBarMode ScrollBarMode { get; set; }
        public DevExpress.XtraEditors.IStyleController StyleController { get; set; }
        public bool ShowToolTips { get; set; }

        public void SelectElement(AccordionControlElement element) => SelectedElement = element;
        public event SelectedElementChangedEventHandler SelectedElementChanged;
        public event ElementClickEventHandler ElementClick;

        public AccordionControlElement SelectedElement
        {
            get => m_selected;
            set
            {
                if (ReferenceEquals(value, m_selected))
                    return;
                m_selected = value;
                SelectedElementChanged?.Invoke(this, new SelectedElementChangedEventArgs(value));
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
        public AnimationType AnimationType { get; set; }

        /// <summary>The state of the control's pointer (the element pressed).</summary>
        public AccordionControlInfo ControlInfo { get; } = new AccordionControlInfo();

        /// <summary>The element whose header is at the point (the header buttons are the control's children).</summary>
        public AccordionControlHitInfo CalcHitInfo(System.Drawing.Point point)
        {
            Control child = GetChildAtPoint(point);
            if (child == null)
                return AccordionControlHitInfo.Empty;
            return new AccordionControlHitInfo(child.Tag as AccordionControlElement, child.Bounds);
        }

        private void Build()
        {
            Controls.Clear();
            foreach (var element in Elements)
                Add(element, 0);
        }

        private void Add(AccordionControlElement element, int level)
        {
            element.AccordionControl = this;
            if (!element.Visible)
                return;
            var button = new Button { Text = element.Text, Image = element.Image, TextImageRelation = TextImageRelation.ImageBeforeText, FlatStyle = FlatStyle.Flat, AutoSize = true, TextAlign = System.Drawing.ContentAlignment.MiddleLeft, Margin = new Padding(level * 12, 1, 1, 1) };
            button.FlatAppearance.BorderSize = 0;
            button.Tag = element;
            button.Click += (s, e) =>
            {
                var click = new ElementClickEventArgs(element);
                ElementClick?.Invoke(this, click);
                element.RaiseClick();
                if (element.Style == ElementStyle.Item && !click.Handled)
                    SelectedElement = element;
            };
            Controls.Add(button);
            foreach (var child in element.Elements)
                Add(child, level + 1);
        }
    }

    public class AccordionElementBaseViewInfo
    {
        public AccordionElementBaseViewInfo(AccordionControlElement element, System.Drawing.Rectangle headerBounds)
        {
            Element = element;
            HeaderBounds = headerBounds;
        }

        public AccordionControlElement Element { get; }
        public System.Drawing.Rectangle HeaderBounds { get; }
    }

    public class AccordionControlHitInfo
    {
        public static readonly AccordionControlHitInfo Empty = new AccordionControlHitInfo(null, System.Drawing.Rectangle.Empty);

        public AccordionControlHitInfo(AccordionControlElement element, System.Drawing.Rectangle headerBounds)
        {
            ItemInfo = new AccordionElementBaseViewInfo(element, headerBounds);
        }

        public bool IsInElement => ItemInfo.Element != null;
        public AccordionElementBaseViewInfo ItemInfo { get; }
    }

    public class AccordionControlInfo
    {
        public AccordionControlHitInfo PressedInfo { get; set; } = AccordionControlHitInfo.Empty;
    }
}

namespace DevExpress.XtraBars.Navigation
{
    public enum AnimationType
    {
        Default,
        None,
        Spline,
        Simple,
        Office2016,
        NoAnimation
    }
}
