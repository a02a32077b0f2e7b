using System.Windows.Forms;

namespace SelsaRen.UnitTest.UI.Interfaces
{
    /// <summary>
    /// A framework provider that brings its own settings panel
    /// </summary>
    public interface IControlsContainer
    {
        Control Control { get; }
    }
}
