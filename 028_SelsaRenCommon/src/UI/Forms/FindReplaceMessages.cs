namespace SelsaRen.Common.UI.Forms
{
    /// <summary>
    /// Provides find and replace confirmation messages
    /// </summary>
    public class FindReplaceMessages
    {
        /// <summary>
        /// Confirmation message when selected text was not found
        /// </summary>
        public const string TextNotFound = "The specified text was not found";

        /// <summary>
        /// Confirmation message when searched text was not found and find stored at starting point of search
        /// </summary>
        public const string StartingPointReached = "Find reached the starting point of the search";

        /// <summary>
        /// Confirmation message when searched text is found and replaced a specified number of times
        /// </summary>
        public const string ReplacedCount = " occurrence(s) replaced";
    }
}
