using System.ComponentModel.Design;

namespace SelsaRen.Refactor.Ssms.SsmsLibrary
{
    /// <summary>
    /// For SsmsMenu.UpdateMenuCommandsStatus: a menu command that updates its own status.
    /// </summary>
    internal interface IMenuItem
    {
        void UpdateMenuCommandStatus(MenuCommand menuCommand);
    }
}
