using System;
using System.Windows.Forms;
using Janus.Windows.GridEX.EditControls;

namespace SelsaRen.Common.Formatting.UI.Controls.Interfaces
{
    /// <summary>
    /// An option control holding an edit box
    /// </summary>
    public interface IAxEditBox
    {
        EditBox EditBox { get; }

        event EventHandler TextChanged;

        event KeyEventHandler KeyDown;
    }
}
