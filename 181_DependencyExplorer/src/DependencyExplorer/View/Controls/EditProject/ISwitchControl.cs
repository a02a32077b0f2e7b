namespace DependencyExplorer.View.Controls.EditProject
{
    /// <summary>
    /// Interface to handle the edit project control switching.
    /// </summary>
    public interface ISwitchControl
    {
        /// <summary>
        /// Gets is ok to select current edit project control.
        /// </summary>
        bool IsSelectAllowed
        {
            // Read when switching edit project controls. False means the current control should
            // not be selected.
            get;
        }
    }
}
