namespace SelsaRen.Common.UI.Controls
{
    #region Delegate: "CheckFileEvent"

    /// <summary>
    /// Delegate to the event that is raised to check the parameter (file).
    /// </summary>
    public delegate bool CheckFileEvent(string filePath);

    #endregion //Delegate: "CheckFileEvent"
}
