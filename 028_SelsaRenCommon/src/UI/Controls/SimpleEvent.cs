namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// Delegate to the  simple event with parameters.
    /// </summary>                           
    public delegate void SimpleEvent();
}
