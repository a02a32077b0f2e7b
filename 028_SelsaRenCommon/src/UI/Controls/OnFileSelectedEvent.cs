namespace SelsaRen.Common.UI.Controls
{
    #region Delegate: "OnFileSelectedEvent" 

    /// <summary>
    /// Delegate to the event that is raised when a file is selected for normalization.
    /// </summary>
    public delegate void OnFileSelectedEvent();

    #endregion //Delegate: "OnFileSelectedEvent"
}
