// Stand-in for the DevExpress date editor (XtraEditors, not served by NuGet): a WinForms DateTimePicker; an empty (null) value
// shows as an unchecked box.
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class DateEdit : DateTimePicker, BaseEdit
    {
        public DateEdit()
        {
            Format = DateTimePickerFormat.Short;
            ShowCheckBox = true;
        }

        public RepositoryItemDateEdit Properties { get; } = new RepositoryItemDateEdit();
        public object MenuManager { get; set; }
        public IStyleController StyleController { get; set; }
        public event EventHandler EditValueChanged;

        public object EditValue
        {
            get { return Checked ? (object)Value : null; }
            set
            {
                if (value is DateTime date)
                {
                    Value = date;
                    Checked = true;
                }
                else
                {
                    Checked = false;
                }
            }
        }

        public DateTime DateTime
        {
            get { return Value; }
            set { Value = value; Checked = true; }
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            base.OnValueChanged(eventargs);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
