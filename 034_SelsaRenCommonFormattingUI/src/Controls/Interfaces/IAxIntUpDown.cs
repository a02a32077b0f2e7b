using System;
using System.Windows.Forms;
using Janus.Windows.GridEX.EditControls;

namespace SelsaRen.Common.Formatting.UI.Controls.Interfaces
{
    /// <summary>
    /// An option control holding a number spin box
    /// </summary>
    public interface IAxIntUpDown
    {
        IntegerUpDown IntUpDown { get; }

        int Value { get; set; }

        int Minimum { get; set; }

        int Maximum { get; set; }

        event EventHandler Leave;

        event EventHandler ValueChanged;

        event MouseEventHandler MouseClick;
    }
}
