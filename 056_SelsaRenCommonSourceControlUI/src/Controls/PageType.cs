namespace SelsaRen.Common.SourceControl.UI.Controls
{
    /// <summary>
    /// The numeric values identify the pages in order. DevelopmentModel was given the explicit
    /// value 4, so keep the numbers stable if they are used for indexing or stored.
    /// </summary>
    internal enum PageType
    {
        /// <summary>
        /// One of SC drivers is not installed
        /// </summary>
        SelectDriver = 0,

        /// <summary>
        /// Login Tab is selected
        /// </summary>
        Login = 1,

        /// <summary>
        /// Mapping Tab is selected
        /// </summary>
        Mapping = 2,

        /// <summary>
        /// Confirm Mapping Tab is selected
        /// </summary>
        ConfirmMapping = 3,

        /// <summary>
        /// Page for choosing the development model, following ConfirmMapping.
        /// </summary>
        DevelopmentModel=4
    }
}
