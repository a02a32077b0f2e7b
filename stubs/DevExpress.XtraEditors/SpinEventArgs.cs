// Stand-in for the DevExpress spin event (XtraEditors, not served by NuGet): raised by a spin editor's up/down buttons before its value moves
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public class SpinEventArgs : HandledEventArgs
    {
        public SpinEventArgs(bool isSpinUp) { IsSpinUp = isSpinUp; }
        public bool IsSpinUp { get; set; }
    }

    public delegate void SpinEventHandler(object sender, SpinEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemSpinEdit
    {
        public event SpinEventHandler Spin;

        internal bool RaiseSpin(object editor, bool up)
        {
            SpinEventArgs e = new SpinEventArgs(up);
            Spin?.Invoke(editor, e);
            return e.Handled;
        }
    }
}

namespace DevExpress.XtraEditors
{
    public partial class SpinEdit
    {
        public override void UpButton()
        {
            if (!Properties.RaiseSpin(this, true))
                base.UpButton();
        }

        public override void DownButton()
        {
            if (!Properties.RaiseSpin(this, false))
                base.DownButton();
        }
    }
}
