using System.Windows.Forms;

namespace SelsaRen.Common.Formatting.UI.Controls.Interfaces
{
    /// <summary>
    /// An option control led by a radio button, one of a group of siblings
    /// </summary>
    public interface IAxRadioButton
    {
        bool Checked { get; set; }

        RadioButton RadioButton { get; }

        void SyncSibilings();
    }
}
