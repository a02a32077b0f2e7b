using DevExpress.XtraEditors;
using SelsaRen.Audit;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Event;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static SelsaRen.Audit.UI.Shared.Controls.Configure.AdvancedFilter;

namespace SelsaRen.Audit.UI.Shared.Forms.AdvancedFilter
{
    /// <summary>
    /// The dialog that edits the values of one advanced-filter condition: the condition's field,
    /// the instance it filters and the values, read back after OK.
    /// </summary>
    public class AdvancedFilterFieldBaseForm : XtraForm
    {
        public AdvancedFilterFieldBaseForm()
            : this(new List<object>(), "", FieldType.ApplicationName)
        {
        }

        public AdvancedFilterFieldBaseForm(List<object> values, string server, FieldType fieldType)
        {
            Values = values ?? new List<object>();
            Server = server;
            FieldType = fieldType;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
        }

        public virtual List<object> Values { get; set; }

        public string Server { get; set; }

        public FieldType FieldType { get; set; }

        /// <summary>
        /// Puts the OK and Cancel buttons at the bottom of a form built in code.
        /// </summary>
        protected void AddOkCancel(Control content)
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            var cancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK };
            ok.Click += (s, e) => OnOk();
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            content.Dock = DockStyle.Fill;
            Controls.Add(content);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(360, 320);
        }

        protected virtual void OnOk()
        {
        }
    }

    /// <summary>
    /// Free-text values, one a line (column names, host names, before and after values).
    /// </summary>
    public class StringForm : AdvancedFilterFieldBaseForm
    {
        protected readonly TextBox m_text = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true };

        public StringForm(List<object> values, string server = "", FieldType fieldType = FieldType.ClientHostName)
            : base(values, server, fieldType)
        {
            m_text.Text = string.Join(Environment.NewLine, Values);
            AddOkCancel(m_text);
        }

        protected override void OnOk()
        {
            Values = m_text.Lines.Select(l => l.Trim()).Where(l => l.Length > 0).Distinct().Cast<object>().ToList();
        }
    }

    /// <summary>
    /// T-SQL text values: the statement text the condition looks for.
    /// </summary>
    public class SqlEditorForm : StringForm
    {
        public SqlEditorForm(List<object> values, string server = "", FieldType fieldType = FieldType.TextData)
            : base(values, server, fieldType)
        {
            m_text.Font = new Font(FontFamily.GenericMonospace, 9f);
            m_text.WordWrap = false;
            m_text.ScrollBars = ScrollBars.Both;
        }

        protected override void OnOk()
        {
            Values = string.IsNullOrWhiteSpace(m_text.Text) ? new List<object>() : new List<object> { m_text.Text };
        }
    }

    /// <summary>
    /// Date values: the day the condition compares the event start time with.
    /// </summary>
    public class DateForm : AdvancedFilterFieldBaseForm
    {
        private readonly MonthCalendar m_calendar = new MonthCalendar { MaxSelectionCount = 1 };

        public DateForm(List<object> values, string server = "", FieldType fieldType = FieldType.StartTime)
            : base(values, server, fieldType)
        {
            if (Values.FirstOrDefault() is DateTime date)
                m_calendar.SetDate(date);
            AddOkCancel(m_calendar);
        }

        protected override void OnOk()
        {
            Values = new List<object> { m_calendar.SelectionStart.Date };
        }
    }

    /// <summary>
    /// A fixed list to tick: event sources, event types, object types, or the before/after
    /// database operations.
    /// </summary>
    public class StaticCheckListForm : AdvancedFilterFieldBaseForm
    {
        private readonly CheckedListBox m_list = new CheckedListBox { CheckOnClick = true };

        public StaticCheckListForm(List<object> values, string server = "", FieldType fieldType = FieldType.EventSource)
            : base(values, server, fieldType)
        {
            foreach (object value in Choices(fieldType))
                m_list.Items.Add(new Choice(value), Values.Contains(value));
            AddOkCancel(m_list);
        }

        protected override void OnOk()
        {
            Values = m_list.CheckedItems.Cast<Choice>().Select(c => c.Value).ToList();
        }

        private static IEnumerable<object> Choices(FieldType fieldType)
        {
            switch (fieldType)
            {
                case FieldType.EventSource:
                    return Enum.GetValues(typeof(EventSources)).Cast<object>();
                case FieldType.EventTypeId:
                    return Enum.GetValues(typeof(AuditEventType)).Cast<object>();
                case FieldType.ObjectType:
                    return Enum.GetValues(typeof(SqlObjectType)).Cast<object>();
                case FieldType.DatabaseOperation:
                    return Mappings.DatabaseOperationTypesBA.Cast<object>();
                default:
                    return new object[0];
            }
        }

        private class Choice
        {
            public Choice(object value)
            {
                Value = value;
            }

            public object Value { get; }

            public override string ToString() => EnumHelper.GetDescriptionFromEnum((Enum)Value);
        }
    }
}
