namespace SelsaRen.Common.UI.Forms
{
    #region delegate: "OnPreCheckSyntaxEvent"

    /// <summary>
    /// Delegate to the event that is raised when an user interface form has set it's preview.
    /// </summary>
    public delegate void OnPreCheckSyntaxEvent( ref string scriptText );

    #endregion //delegate: "OnPreCheckSyntaxEvent"
}
