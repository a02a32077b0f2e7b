// Missing from the first commit: the menu command that updates its own state, written from its caller (the Object
// Explorer menu hands each of its commands the state update).
using System.ComponentModel.Design;

namespace SelsaRen.Search.Ssms.SsmsLibrary
{
    public interface IMenuItem
    {
        void UpdateMenuCommandStatus(MenuCommand menuCommand);
    }
}
