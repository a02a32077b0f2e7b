/*
 * Defines numeric identifiers for menus and two plain structs: one describes a menu by name, text,
 * node type and break flag, and one describes each of its items. Copying a menu description shares
 * its item list, because the list is a reference.
 */
using System.Collections.Generic;

namespace SelsaRen.Debug.Ssms.SsmsLibrary
{
    public enum SsmsObjectExplorerMenus
    {
        ObjectExplorerToolQuery = 1,
        NewConnection = 2,
        DialogToolbar = 3,
        TreeContextMenu =4 , 
        RegisteredServersToolbar = 16
    }
    
    public struct SsmsMenuDescription
    {
        public string Name;
        public string Text;
        public string NodeType;
        public bool BreakBefore;
        public List<SsmsMenuItemDescription> MenuItemDescriptions;
    }

    public struct SsmsMenuItemDescription
    {
        public string Name;
        public string Text;
        public bool breakBefore;
    }
}
