using System;
using System.Windows.Forms;

namespace SelsaRen.Common.Formatting.UI.Controls.Interfaces
{
    /// <summary>
    /// An option control that can be checked, and so enables or disables its children
    /// </summary>
    public interface IAxCheckable
    {
        bool Checked { get; set; }

        Control CheckableControl { get; }

        event EventHandler CheckedChanged;
    }
}
