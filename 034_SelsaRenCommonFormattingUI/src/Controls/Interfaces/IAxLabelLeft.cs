namespace SelsaRen.Common.Formatting.UI.Controls.Interfaces
{
    /// <summary>
    /// An option control with a label on its left
    /// </summary>
    public interface IAxLabelLeft
    {
    }
}
