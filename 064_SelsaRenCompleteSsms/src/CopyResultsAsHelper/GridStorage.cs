namespace SelsaRen.Complete.Ssms.CopyResultsAsHelper
{
    /// <summary>
    /// The result set of a query window's results grid
    /// </summary>
    internal class GridStorage
    {
        private readonly DisplaySqlResultsTabControl m_displaySqlResultsTabControl;

        /// <summary>
        /// Main constructor
        /// </summary>
        /// <param name="displaySqlResultsTabControl">The results tab control whose grid holds the result set</param>
        public GridStorage(DisplaySqlResultsTabControl displaySqlResultsTabControl)
        {
            m_displaySqlResultsTabControl = displaySqlResultsTabControl;
        }
    }
}
