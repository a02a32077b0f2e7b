// The command names of three menus, which the Visual Studio add-in's command target (112)
// names as the other menus' (the names the menus' ShortName gives).
namespace SelsaRen.Search.Ssms.MenuItems
{
    public partial class SupportForumMenu
    {
        internal static string COMMAND_NAME = "SupportForum";
    }

    public partial class ActivateMenu
    {
        internal static string COMMAND_NAME = "Activate";
    }

    public partial class CheckForUpdatesMenu
    {
        internal static string COMMAND_NAME = "CheckForUpdates";
    }
}
