using System;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;

namespace SelsaRen.Debug.Ssms
{
    /// <summary>
    /// A named command of the add-in with its button on one of the host's menus
    /// </summary>
    public class AddInMenuItemBase
    {
        private readonly Command m_command;
        private readonly CommandBarControl m_button;

        public AddInMenuItemBase(DTE2 dte, AddIn addIn, string name, string text, string menuName)
        {
            Commands2 commands = (Commands2)dte.Commands;
            object[] contextGuids = new object[0];
            m_command = commands.AddNamedCommand2(addIn, name, text, text, true, 0, ref contextGuids,
                (int)(vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled),
                (int)vsCommandStyle.vsCommandStylePictAndText, vsCommandControlType.vsCommandControlTypeButton);
            CommandBar menu = ((CommandBars)dte.CommandBars)[menuName];
            m_button = (CommandBarControl)m_command.AddControl(menu, menu.Controls.Count + 1);
        }

        public void DeleteCommand()
        {
            if (m_button != null)
                m_button.Delete(Type.Missing);
            if (m_command != null)
                m_command.Delete();
        }
    }
}
