using System;
using System.Windows.Forms;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// Png16 images
    /// </summary>
    public enum Png16
    {
        /// <summary>
        /// Table filter normal
        /// </summary>
        TABLE_FILTER_NORMAL,
        /// <summary>
        /// Object table
        /// </summary>
        OBJECT_TABLE,
        /// <summary>
        /// Primary Field
        /// </summary>
        FIELD_PRIMARY,
        /// <summary>
        /// Field
        /// </summary>
        FIELD,
        /// <summary>
        /// Time consuming
        /// </summary>
        TIME_CONSUMING,
        /// <summary>
        /// Run
        /// </summary>
        RUN,
        /// <summary>
        /// Defaults
        /// </summary>
        DEFAULTS,
        /// <summary>
        /// Uncheck all
        /// </summary>
        UNCHECK_ALL,
        /// <summary>
        /// Check out
        /// </summary>
        CHECK_OUT,
        /// <summary>
        /// Object trigger
        /// </summary>
        OBJECT_TRIGGER,
        /// <summary>
        /// Object DDL trigger
        /// </summary>
        OBJECT_DDLTRIGGER,
        /// <summary>
        /// Object user
        /// </summary>
        OBJECT_USER,
        /// <summary>
        /// Database live
        /// </summary>
        DATABASE_LIVE,
        /// <summary>
        /// Recovery dropped table
        /// </summary>
        RECOVERY_DROPPED_TABLE,
        /// <summary>
        /// Refresh
        /// </summary>
        REFRESH,
        /// <summary>
        /// Show history
        /// </summary>
        SHOW_HISTORY,
        /// <summary>
        /// Bookmark next
        /// </summary>
        BOOKMARK_NEXT,
        /// <summary>
        /// Bookmark clear
        /// </summary>
        BOOKMARK_CLEAR,
        /// <summary>
        /// Templates
        /// </summary>
        TEMPLATES,
        /// <summary>
        /// Check
        /// </summary>
        CHECK,
        /// <summary>
        /// Cancelled
        /// </summary>
        CANCELLED,
        /// <summary>
        /// Check blue
        /// </summary>
        CHECK_BLUE,
        /// <summary>
        /// Delete trigger
        /// </summary>
        AUDIT_TRIGGER_DELETE,
        /// <summary>
        /// Update trigger
        /// </summary>
        AUDIT_TRIGGER_UPDATE,
        /// <summary>
        /// Insert alternate
        /// </summary>
        INSERT_ALTERNATE,
        /// <summary>
        /// Bookmark previous
        /// </summary>
        BOOKMARK_PREV,
        /// <summary>
        /// Bookmark toggle
        /// </summary>
        BOOKMARK_TOGGLE,
        /// <summary>
        /// Toolbar properties page
        /// </summary>
        PROPERTY_PAGE,
        /// <summary>
        /// Toolbar line numbers
        /// </summary>
        EDIT_LINENUMBERS,
        /// <summary>
        /// Toolbar left margin
        /// </summary>
        EDIT_LEFTMARGIN,
        /// <summary>
        /// Toolbar help
        /// </summary>
        HELP,
        /// <summary>
        /// Toolbar save
        /// </summary>
        SAVE,
        /// <summary>
        /// Toolbar print
        /// </summary>
        PRINT,
        /// <summary>
        /// Toolbar file new
        /// </summary>
        FILE_NEW,
        /// <summary>
        /// Toolbar delete
        /// </summary>
        DELETE,
        /// <summary>
        /// Toolbar find
        /// </summary>
        EDIT_FIND,
        /// <summary>
        /// Toolbar diff master
        /// </summary>
        DIFF_MASTER,
        /// <summary>
        /// Toolbar paste
        /// </summary>
        EDIT_PASTE,
        /// <summary>
        /// Toolbar redo
        /// </summary>
        EDIT_REDO,
        /// <summary>
        /// Toolbar replace
        /// </summary>
        EDIT_REPLACE,
        /// <summary>
        /// Toolbar undo
        /// </summary>
        EDIT_UNDO,
        /// <summary>
        /// Toolbar file open
        /// </summary>
        FILE_OPEN,
        /// <summary>
        /// Check all
        /// </summary>
        CHECK_ALL,
        /// <summary>
        /// Check green
        /// </summary>
        CHECK_GREEN,
        /// <summary>
        /// Computer
        /// </summary>
        COMPUTER,
        /// <summary>
        /// Column
        /// </summary>
        COLUMN,
        /// <summary>
        /// Grid group
        /// </summary>
        GRID_GROUP,
        /// <summary>
        /// Grid group expand
        /// </summary>
        GRID_GROUP_EXPAND,
        /// <summary>
        /// Grid group collapse
        /// </summary>
        GRID_GROUP_COLLAPSE,
        /// <summary>
        /// Group by
        /// </summary>
        GROUP_BY,
        /// <summary>
        /// Filter normal
        /// </summary>
        FILTER_NORMAL,
        /// <summary>
        /// Compile
        /// </summary>
        COMPILE,
        /// <summary>
        /// Save as
        /// </summary>
        SAVE_AS,
        /// <summary>
        /// Check updates
        /// </summary>
        CHECK_UPDATES,
        /// <summary>
        /// Edit copy
        /// </summary>
        EDIT_COPY,
        /// <summary>
        /// Edit cut
        /// </summary>
        EDIT_CUT,
        /// <summary>
        /// Field chooser
        /// </summary>
        FIELD_CHOOSER,
        /// <summary>
        /// Identity column
        /// </summary>
        IDENTITY_COLUMN,
        /// <summary>
        /// Index
        /// </summary>
        INDEX,
        /// <summary>
        /// Double view
        /// </summary>
        DOUBLE_VIEW,
        /// <summary>
        /// Object view
        /// </summary>
        OBJECT_VIEW,
        /// <summary>
        /// FK
        /// </summary>
        FK,
        /// <summary>
        /// Key
        /// </summary>
        KEY,
        /// <summary>
        /// Object procedure
        /// </summary>
        OBJECT_PROCEDURE,
        /// <summary>
        /// Script output
        /// </summary>
        SCRIPT_OUTPUT,
        /// <summary>
        /// Module structure
        /// </summary>
        MODULE_STRUCTURE,
        /// <summary>
        /// Server
        /// </summary>
        SERVER,
        /// <summary>
        /// Switch grid view
        /// </summary>
        SWITCH_GRID_VIEW,
        /// <summary>
        /// View DDL
        /// </summary>
        VIEW_DDL,
        /// <summary>
        /// Delete metro
        /// </summary>
        DELETE_METRO,
        /// <summary>
        /// Warning
        /// </summary>
        WARNING
    }
}
