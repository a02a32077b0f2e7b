using System;
using Janus.Windows.EditControls;

namespace SelsaRen.Common.Formatting.UI.Controls.Interfaces
{
    /// <summary>
    /// An option control holding a combo box
    /// </summary>
    public interface IAxComboBox
    {
        UIComboBox ComboBox { get; }

        event EventHandler SelectedValueChanged;
    }
}
