namespace SelsaRen.Audit.UI.Shared.Controls.Configure
{
    /// <summary>
    /// Filter modes sorted in the same order as the ones displayed at the upper left corner to the form
    /// </summary>
    public enum AdvancedFilterMode
    {
        /// <summary>
        /// Keep this order matched to the modes shown on the form.
        /// </summary>
        Filter,
        BeforeAfter,
        BeforeAfterAlert,
        Report
    }
}
