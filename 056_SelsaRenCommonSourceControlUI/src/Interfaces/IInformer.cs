using System;
using System.Windows.Forms;

namespace SelsaRen.Common.SourceControl.UI.Interfaces
{
    /// <summary>
    /// Tells the user of a question, an error or a message (the login controls' base implements it).
    /// </summary>
    public interface IInformer
    {
        DialogResult Confirm(string message);

        void ShowException(Exception ex);

        void ShowInfo(string message);

        void ShowMessage(string message);

        void ShowWarning(string message);
    }
}
