// Stand-in for the DevExpress popup editors' close-up event arguments (XtraEditors, not served by NuGet): the value the popup closes with.
using System;

namespace DevExpress.XtraEditors.Controls
{
    public class CloseUpEventArgs : EventArgs
    {
        public CloseUpEventArgs(object value) : this(value, true) { }
        public CloseUpEventArgs(object value, bool acceptValue) { Value = value; AcceptValue = acceptValue; }
        public object Value { get; set; }
        public bool AcceptValue { get; set; }
    }

    public delegate void CloseUpEventHandler(object sender, CloseUpEventArgs e);
}
