using System.Windows.Forms;
using SelsaRen.Activation;
using SelsaRen.Common.UI.Classes;

namespace SelsaRen.Debug.Ssms
{
    /// <summary>
    /// The add-in's licence screens, through 001's manager of the calling product (001 holds no Debug product: it is refused)
    /// </summary>
    internal static class Register
    {
        internal static void ShowAbout(IWin32Window owner)
        {
            ActivationUI.ShowAbout(owner, ActivationManager.Instance());
        }
    }
}
