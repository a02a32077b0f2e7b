// Stand-in for DevExpress editors (XtraEditors, not served by NuGet): the look-up editor on ComboBox (items from a data source,
// value and display members), the date editor's repository item, track bars on TrackBar (a range as two bars), list boxes on
// ListBox and the marquee progress bar.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public class LookUpColumnInfo
    {
        public LookUpColumnInfo() { }
        public LookUpColumnInfo(string fieldName) { FieldName = fieldName; }
        public LookUpColumnInfo(string fieldName, string caption) { FieldName = fieldName; Caption = caption; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; }
    }

    public class LookUpColumnInfoCollection : Collection<LookUpColumnInfo>
    {
        public void AddRange(LookUpColumnInfo[] columns) { foreach (LookUpColumnInfo c in columns) Add(c); }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public enum CalendarView { Default, Classic, Vista, TouchUI }

    public class RepositoryItemLookUpEdit : RepositoryItemButtonEdit
    {
        public object DataSource { get; set; }
        public string ValueMember { get; set; }
        public string DisplayMember { get; set; }
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; } = true;
        public bool ShowLines { get; set; } = true;
        public bool PopupSizeable { get; set; } = true;
        public int DropDownRows { get; set; } = 7;

        /// <summary>The data source's rows, each with its value and display text.</summary>
        internal IEnumerable<KeyValuePair<object, string>> Rows()
        {
            if (!(DataSource is IEnumerable rows))
                yield break;
            foreach (object row in rows)
            {
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(row);
                object value = string.IsNullOrEmpty(ValueMember) ? row : properties.Find(ValueMember, false)?.GetValue(row);
                object display = string.IsNullOrEmpty(DisplayMember) ? row : properties.Find(DisplayMember, false)?.GetValue(row);
                yield return new KeyValuePair<object, string>(value, Convert.ToString(display));
            }
        }
    }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        public DefaultBoolean CalendarTimeEditing { get; set; }
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
        public CalendarView CalendarView { get; set; }
        public DateTime MinValue { get; set; } = DateTime.MinValue;
        public DateTime MaxValue { get; set; } = DateTime.MaxValue;
        public event DevExpress.XtraEditors.Calendar.CustomDrawDayNumberCellEventHandler DrawItem;
        public event EventHandler Popup;
        internal void RaisePopup(object sender) { Popup?.Invoke(sender, EventArgs.Empty); }
        internal bool HasDrawItem => DrawItem != null;
        public DefaultBoolean AllowNullInput { get; set; }
        public bool HighlightHolidays { get; set; } = true;
        public bool ShowMonthHeaders { get; set; } = true;
        public DefaultBoolean VistaDisplayMode { get; set; }
        /// <summary>Raised when the calendar's Today button is clicked; the stand-in's calendar has none.</summary>
        public event EventHandler TodayClick;
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
    }

    public class TrackBarLabel
    {
        public TrackBarLabel() { }
        public TrackBarLabel(string label, int value) { Label = label; Value = value; }
        public string Label { get; set; }
        public int Value { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class TrackBarLabelCollection : Collection<TrackBarLabel>
    {
        public void AddRange(TrackBarLabel[] labels) { foreach (TrackBarLabel l in labels) Add(l); }
    }

    public class RepositoryItemTrackBar : RepositoryItem
    {
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 10;
        public int SmallChange { get; set; } = 1;
        public int LargeChange { get; set; } = 5;
        public bool ShowLabels { get; set; }
        public bool AutoSize { get; set; } = true;
        public TickStyle TickStyle { get; set; } = TickStyle.BottomRight;
        public TrackBarLabelCollection Labels { get; } = new TrackBarLabelCollection();
        public AppearanceObject LabelAppearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public class RepositoryItemRangeTrackBar : RepositoryItemTrackBar
    {
    }

    /// <summary>The two ends of a range track bar.</summary>
    public struct TrackBarRange
    {
        public TrackBarRange(int minimum, int maximum) { Minimum = minimum; Maximum = maximum; }
        public int Minimum { get; set; }
        public int Maximum { get; set; }
        public override string ToString() { return Minimum + " - " + Maximum; }
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItem
    {
        public bool ShowTitle { get; set; }
        public int MarqueeAnimationSpeed { get; set; } = 100;
    }
}

namespace DevExpress.XtraEditors.Calendar
{
    public class CustomDrawDayNumberCellEventArgs : EventArgs
    {
        public CustomDrawDayNumberCellEventArgs(Graphics graphics, Rectangle bounds, DateTime date) { Graphics = graphics; Bounds = bounds; Date = date; }
        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public DateTime Date { get; }
        public bool Selected { get; set; }
        public bool Disabled { get; set; }
        public bool Inactive { get; set; }
        public AppearanceObject Style { get; } = new AppearanceObject();
        public bool Handled { get; set; }
    }
    public delegate void CustomDrawDayNumberCellEventHandler(object sender, CustomDrawDayNumberCellEventArgs e);
}

namespace DevExpress.XtraEditors
{
    /// <summary>Picks one row of its data source: shows the display member, hands back the value member as EditValue.</summary>
    public class LookUpEdit : ComboBox, BaseEdit
    {
        private object m_editValue;
        private bool m_filling;

        public LookUpEdit()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Properties.Changed = Fill;
        }

        public RepositoryItemLookUpEdit Properties { get; } = new RepositoryItemLookUpEdit();
        public IStyleController StyleController { get; set; }
        public event EventHandler EditValueChanged;

        public int ItemIndex { get => SelectedIndex; set => SelectedIndex = value; }

        public object EditValue
        {
            get => m_editValue;
            set
            {
                m_editValue = value;
                Fill();
            }
        }

        public object GetSelectedDataRow() => SelectedIndex >= 0 && Properties.DataSource is IEnumerable rows ? rows.Cast<object>().ElementAtOrDefault(SelectedIndex) : null;

        /// <summary>Lists the rows and selects the one whose value is EditValue.</summary>
        private void Fill()
        {
            m_filling = true;
            try
            {
                List<KeyValuePair<object, string>> rows = Properties.Rows().ToList();
                if (Items.Count != rows.Count || !rows.Select(r => r.Value).SequenceEqual(Items.Cast<string>()))
                {
                    Items.Clear();
                    Items.AddRange(rows.Select(r => (object)r.Value).ToArray());
                }
                SelectedIndex = rows.FindIndex(r => Equals(r.Key, m_editValue));
            }
            finally
            {
                m_filling = false;
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Fill();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (m_filling)
                return;
            List<KeyValuePair<object, string>> rows = Properties.Rows().ToList();
            object value = SelectedIndex >= 0 && SelectedIndex < rows.Count ? rows[SelectedIndex].Key : null;
            if (Equals(value, m_editValue))
                return;
            m_editValue = value;
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            Properties.RaiseEditValueChanged(this);
        }
    }

    /// <summary>A track bar whose EditValue is its position.</summary>
    public class TrackBarControl : TrackBar, BaseEdit, ISupportInitialize
    {
        public TrackBarControl() { Properties.Changed = Apply; }
        /// <summary>The designer's properties (range, ticks) are in force once its initialization ends.</summary>
        void ISupportInitialize.EndInit() { EndInit(); Apply(); }
        /// <summary>The position, kept within the range as EditValue keeps it.</summary>
        public new int Value { get => base.Value; set => base.Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        public RepositoryItemTrackBar Properties { get; } = new RepositoryItemTrackBar();
        public IStyleController StyleController { get; set; }
        public event EventHandler EditValueChanged;
        public object EditValue { get => Value; set => Value = Math.Max(Minimum, Math.Min(Maximum, Convert.ToInt32(value ?? 0))); }

        private void Apply()
        {
            Minimum = Properties.Minimum;
            Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
            TickStyle = Properties.TickStyle;
        }

        protected override void OnCreateControl()
        {
            Apply();
            base.OnCreateControl();
        }

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>A range on two track bars (its start and end); EditValue and Value are the TrackBarRange.</summary>
    public class RangeTrackBarControl : Panel, BaseEdit, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }

        private readonly TrackBar m_minimum = new TrackBar { Dock = DockStyle.Top };
        private readonly TrackBar m_maximum = new TrackBar { Dock = DockStyle.Top };

        public RangeTrackBarControl()
        {
            Controls.Add(m_maximum);
            Controls.Add(m_minimum);
            m_minimum.ValueChanged += (s, e) => { if (m_maximum.Value < m_minimum.Value) m_maximum.Value = m_minimum.Value; EditValueChanged?.Invoke(this, EventArgs.Empty); };
            m_maximum.ValueChanged += (s, e) => { if (m_minimum.Value > m_maximum.Value) m_minimum.Value = m_maximum.Value; EditValueChanged?.Invoke(this, EventArgs.Empty); };
        }

        public RepositoryItemRangeTrackBar Properties { get; } = new RepositoryItemRangeTrackBar();
        public IStyleController StyleController { get; set; }
        public event EventHandler EditValueChanged;

        public TrackBarRange Value
        {
            get => new TrackBarRange(m_minimum.Value, m_maximum.Value);
            set
            {
                foreach (TrackBar bar in new[] { m_minimum, m_maximum })
                {
                    bar.Minimum = Properties.Minimum;
                    bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
                    bar.TickStyle = Properties.TickStyle;
                }
                m_minimum.Value = Math.Max(m_minimum.Minimum, Math.Min(m_minimum.Maximum, value.Minimum));
                m_maximum.Value = Math.Max(m_maximum.Minimum, Math.Min(m_maximum.Maximum, value.Maximum));
            }
        }

        public object EditValue { get => Value; set => Value = value is TrackBarRange range ? range : new TrackBarRange(); }
    }

    public class BaseListBoxControl : ListBox
    {
        public IStyleController StyleController { get; set; }
        public bool ShowFocusRect { get; set; } = true;
        private string m_loadDataError;
        public string ImageIndexMember { get; set; }
        public ImageCollection ImageList { get; set; }
        public int ItemCount => m_loadDataError != null ? 0 : Items.Count;

        /// <summary>Shows the text in place of the items (no item value stands behind it) until the data source is set again.</summary>
        public void ShowLoadDataError(string text)
        {
            DataSource = null;
            Items.Clear();
            Items.Add(text);
            m_loadDataError = text;
        }

        protected override void OnDataSourceChanged(EventArgs e)
        {
            if (DataSource != null)
                m_loadDataError = null;
            base.OnDataSourceChanged(e);
        }
        public object GetItemValue(int index) => index >= 0 && index < Items.Count ? GetItemValueCore(Items[index]) : null;

        private object GetItemValueCore(object item)
        {
            if (string.IsNullOrEmpty(ValueMember))
                return item;
            return TypeDescriptor.GetProperties(item).Find(ValueMember, false)?.GetValue(item);
        }
    }

    public class ListBoxControl : BaseListBoxControl { }

    /// <summary>A list box drawing each item's image (ImageIndexMember of the item, from ImageList) before its text.</summary>
    public class ImageListBoxControl : BaseListBoxControl, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public ImageListBoxControl()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                object item = Items[e.Index];
                int left = e.Bounds.Left;
                if (ImageList != null && !string.IsNullOrEmpty(ImageIndexMember))
                {
                    object index = TypeDescriptor.GetProperties(item).Find(ImageIndexMember, false)?.GetValue(item);
                    if (index is int i && i >= 0 && i < ImageList.Images.Count)
                    {
                        e.Graphics.DrawImage(ImageList.Images[i], left, e.Bounds.Top);
                        left += ImageList.ImageSize.Width + 2;
                    }
                }
                TextRenderer.DrawText(e.Graphics, GetItemText(item), e.Font, new Rectangle(left, e.Bounds.Top, e.Bounds.Right - left, e.Bounds.Height), e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }
            e.DrawFocusRectangle();
        }
    }

    public class MarqueeProgressBarControl : ProgressBar, BaseEdit
    {
        public MarqueeProgressBarControl() { Style = ProgressBarStyle.Marquee; }
        public RepositoryItemMarqueeProgressBar Properties { get; } = new RepositoryItemMarqueeProgressBar();
        public IStyleController StyleController { get; set; }
        public object EditValue { get; set; }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>A check box to draw: its value (true, false, null for mixed) and bounds.</summary>
    public class CheckEditViewInfo
    {
        internal CheckEditViewInfo(RepositoryItemCheckEdit item) { Item = item; }
        public RepositoryItemCheckEdit Item { get; }
        public object EditValue { get; set; }
        public Rectangle Bounds { get; set; }
        public void CalcViewInfo(Graphics graphics) { }
    }
}

namespace DevExpress.XtraEditors.Drawing
{
    using DevExpress.Utils.Drawing;

    /// <summary>Draws a check box (checked, unchecked, or mixed for a null value) with its caption.</summary>
    public class CheckEditPainter
    {
        public void Draw(ControlGraphicsInfoArgs args)
        {
            var info = args.ViewInfo as DevExpress.XtraEditors.ViewInfo.CheckEditViewInfo;
            Rectangle bounds = info?.Bounds ?? args.Bounds;
            int size = Math.Min(13, Math.Min(bounds.Width, bounds.Height));
            string caption = info?.Item?.Caption;
            int left = string.IsNullOrEmpty(caption) ? bounds.X + (bounds.Width - size) / 2 : bounds.X + 2;
            var box = new Rectangle(left, bounds.Y + (bounds.Height - size) / 2, size, size);
            object value = info?.EditValue;
            ControlPaint.DrawCheckBox(args.Cache.Graphics, box, value is bool b ? (b ? ButtonState.Checked : ButtonState.Normal) : ButtonState.Checked | ButtonState.Inactive);
            if (!string.IsNullOrEmpty(caption))
                TextRenderer.DrawText(args.Cache.Graphics, caption, Control.DefaultFont, new Rectangle(box.Right + 2, bounds.Y, bounds.Right - box.Right - 2, bounds.Height), SystemColors.ControlText, TextFormatFlags.VerticalCenter);
        }
    }
}
