// Stand-in for the DevExpress editors' close-up event data (XtraEditors, not served by NuGet): the value chosen in the drop-down and whether the editor takes it.
using System;

namespace DevExpress.XtraEditors.Controls
{
    public class CloseUpEventArgs : EventArgs
    {
        public CloseUpEventArgs(object value) : this(value, true) { }
        public CloseUpEventArgs(object value, bool acceptValue) { Value = value; AcceptValue = acceptValue; }
        public object Value { get; set; }
        public bool AcceptValue { get; set; } = true;
        public DevExpress.XtraEditors.Popup.BlobSimpleButtonType PressedButton { get; set; }
    }

    public delegate void CloseUpEventHandler(object sender, CloseUpEventArgs e);

    public class ClosedEventArgs : EventArgs { }

    public enum EditValueChangedFiringMode { Default, Buffered }

    public delegate void ClosedEventHandler(object sender, ClosedEventArgs e);
}
