namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// Offers a collection of the type descriptions of menus
    /// </summary>
    public class CommandBarTypes
    {
        /// <summary>
        /// An <see cref="System.String"/> indicating the auditing menu
        /// </summary>
        public const string Audit = "Auditing";

        /// <summary>
        /// An <see cref="System.String"/> indicating the selections menu
        /// </summary>
        public const string AuditSelections = "SelsaRen Trigger Selections";

        /// <summary>
        /// An <see cref="System.String"/> indicating the database login menu
        /// </summary>
        public const string DatabaseLogin = "Database Login";

        /// <summary>
        /// An <see cref="System.String"/> indicating the field context menu
        /// </summary>
        public const string FieldsContextMenu = "4";

        /// <summary>
        /// An <see cref="System.String"/> indicating the menu bar
        /// </summary>
        public const string MenuBar = "Main Menu";

        /// <summary>
        /// An <see cref="System.String"/> indicating the standard command bar menu
        /// </summary>
        public const string Standard = "Standard";

        /// <summary>
        /// An <see cref="System.String"/> indicating the table context menu
        /// </summary>
        public const string TableContextMenu = "2";

        /// <summary>
        /// An <see cref="System.String"/> indicating the trigger context menu
        /// </summary>
        public const string TriggersContextMenu = "3";
    }
}
