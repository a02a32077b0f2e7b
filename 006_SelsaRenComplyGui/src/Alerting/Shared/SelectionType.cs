namespace SelsaRen.Comply.Gui.Alerting.Shared
{
    /// <summary>
    /// Defines selection type for comply items
    /// </summary>
    public enum SelectionType
    {
        /// <summary>
        /// How many comply items can be selected at once.
        /// </summary>
        None,
        Single,
        Multi
    }
}
