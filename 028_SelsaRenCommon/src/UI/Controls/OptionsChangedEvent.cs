namespace SelsaRen.Common.UI.Controls
{
    #region Delegate: "OptionsChangedEvent"

    /// <summary>
    /// Delegate that represents the event that is raised after the changes for options has been accepted.
    /// </summary>
    public delegate void OptionsChangedEvent();

    #endregion //Delegate: "OptionsChangedEvent"
}
