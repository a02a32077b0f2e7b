namespace SelsaRen.Audit.UI.Shared.Controls.Configure
{
    /// <summary>
    /// type of conditions for objects
    /// </summary>
    public enum ObjectsCondition
    {
        /// <summary>
        /// All is 0. Include and Exclude presumably take a list of objects.
        /// </summary>
        All,
        ExcludeSystem,
        Include,
        Exclude
    }
}
