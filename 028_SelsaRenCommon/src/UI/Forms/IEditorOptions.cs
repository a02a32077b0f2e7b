using SelsaRen.Common.UI.OpenEditor;

namespace SelsaRen.Common.UI.Forms
{
    #region interface: "IEditorOptions"

    /// <summary>
    /// Provides functionality for setting editors options.
    /// </summary>
    public interface IEditorOptions
    {
        /// <summary>
        /// The editor type that is currently selected.
        /// </summary>
        EditorType CurrentEditorType
        {
            // Setting this selects which editor opens scripts; the other-editor path and arguments
            // are used for the user's own editor.
            get;
            set;
        }
        /// <summary>
        /// Full path to user's editor
        /// </summary>
        string OtherEditorString
        {
            get;
            set;
        }
        /// <summary>
        /// Command line arguments to call editor.  
        /// Replacement strategy: %name.sql% - name of scriptfile
        /// </summary>
        string OtherEditorArguments
        {
            // The %name.sql% token is replaced by the script file name before the editor is
            // launched.
            get;
            set;
        }

    }

    #endregion //interface: "IEditorOptions"
}
