using Janus.Windows.EditControls;

namespace SelsaRen.Common.Formatting.UI.Controls.Interfaces
{
    /// <summary>
    /// An option control led by a check box, which checks it
    /// </summary>
    public interface IAxCheckBox : IAxCheckable
    {
        UICheckBox CheckBox { get; }
    }
}
