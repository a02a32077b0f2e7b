namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// Offers a collection of the strings appearing on the application's status bar
    /// </summary>
    public class StatusBar
    {
        /// <summary>
        /// An <see cref="System.String"/> indicating the database
        /// </summary>
        public const string Database = "database";

        /// <summary>
        /// An <see cref="System.String"/> indicating the project
        /// </summary>
        public const string Project = "project";

        /// <summary>
        /// An <see cref="System.String"/> indicating the server
        /// </summary>
        public const string Server = "server";

        /// <summary>
        /// An <see cref="System.String"/> indicating the User
        /// </summary>
        public const string User = "user";
    }
}
