using Janus.Windows.EditControls;

namespace SelsaRen.Common.Formatting.UI.Controls.Interfaces
{
    /// <summary>
    /// An option control led by a check box
    /// </summary>
    public interface IAxCheckBox
    {
        UICheckBox CheckBox { get; }
    }
}
