namespace SelsaRen.Complete.Types
{
    /// <summary>
    /// The sub-item order of the error list's rows (icon, number, description, line, column).
    /// </summary>
    internal static class ErrorDescription
    {
        internal enum ListViewSubItemsIndexes
        {
            Icon,
            Number,
            Description,
            Line,
            Column
        }
    }
}
