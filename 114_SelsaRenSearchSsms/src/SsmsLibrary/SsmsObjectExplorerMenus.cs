namespace SelsaRen.Search.Ssms.SsmsLibrary
{
    /// <summary>
    /// Constants values of Object Explorer menus.
    /// </summary>
    public enum SsmsObjectExplorerMenus
    {
        // Identifies the Tools Query Editor menu ID.
        /// <summary>
        /// Tools Query Editor menu in SSMS (ToolBar {7E9AA977-9F85-4fa0-99F5-B1174AF7A62F} ID 512)
        /// </summary>
        ObjectExplorerToolQuery = 1,

        /// <summary>
        /// New Connection menu in SSMS (CommandId 513)
        /// </summary>
        NewConnection = 0x2,

        /// <summary>
        /// A Toolbar menu found inside various dialog boxes (ToolBars 
        /// {3C94F771-69E0-4b8c-BA73-39CFCF1A4F9F}, {13991BD8-D59A-434b-87B6-C3E86216A4DD},
        /// {AE132B24-C4AB-4bff-8BBE-5132DDC9AF90} and {BA15BFD9-B9C0-4701-A80D-272F954E0A33}
        /// identifies this value.
        /// </summary>
        DialogToolBar = 0x3,

        /// <summary>
        /// Most of the object explorer operations belong to this id (Toolbar 
        /// {4de6779f-78ff-49bc-9331-5623cead6dc6}
        /// </summary>
        TreeContextMenu = 0x4,

        /// <summary>
        /// Not a flag set; values are used as plain menu IDs.
        /// </summary>
        RegisteredServersToolBar = 0x10
    }
}
