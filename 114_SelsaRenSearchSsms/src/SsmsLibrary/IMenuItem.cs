// The menu command that updates its own state (the Object Explorer menu hands each of its commands the state update).
using System.ComponentModel.Design;

namespace SelsaRen.Search.Ssms.SsmsLibrary
{
    public interface IMenuItem
    {
        void UpdateMenuCommandStatus(MenuCommand menuCommand);
    }
}
