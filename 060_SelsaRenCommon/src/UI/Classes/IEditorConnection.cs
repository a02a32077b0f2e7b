using SelsaRen.Common.Db;

namespace SelsaRen.Common.UI.Classes
{
    /// <summary>
    /// The database a script editor checks and runs its script against.
    /// </summary>
    public interface IEditorConnection
    {
        /// <summary>
        /// Null until InitializeDatabase or ConnectToDatabase has built it.
        /// </summary>
        BaseDatabase Database { get; }

        /// <summary>
        /// Caption of the editor's SQL command group.
        /// </summary>
        string ConnectionType { get; }

        void InitializeDatabase(bool mvoCheck = true);

        /// <summary>
        /// Returns true when the database could be opened.
        /// </summary>
        bool ConnectToDatabase(bool mvoCheck = true);

        string GetUser();
    }
}
