using SelsaRen.Common.Db;

namespace SelsaRen.Common.UI.Classes
{
    /// <summary>
    /// The connection of the text editor form: the server connection it checks and runs scripts on, and
    /// which of those commands it offers. How a connection is opened depends on the server kind.
    /// </summary>
    public abstract class BaseEditorConnection
    {
        /// <summary>
        /// Null until ConnectToDatabase succeeds.
        /// </summary>
        public BaseConnection Database { get; protected set; }

        /// <summary>
        /// Caption of the editor's SQL command group.
        /// </summary>
        public abstract string ConnectionType { get; }

        public abstract string User { get; }

        public bool CheckSyntax { get; set; } = true;

        public bool EnableExecute { get; set; } = true;

        public virtual SyntaxHighlightLanguage DefaultHighlightingLanguage
        {
            get { return SyntaxHighlightLanguage.Sql; }
        }

        /// <summary>
        /// Opens the connection; returns true when Database is ready.
        /// </summary>
        public abstract bool ConnectToDatabase();
    }
}
