using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;

namespace SelsaRen.Complete.Msvs.MenuItems
{
    /// <summary>
    /// One command of the add-in's menu. It registers the named command
    /// (which the command target's QueryStatus and Exec answer), binds its shortcut and places its button.
    /// </summary>
    public abstract class AddInMenuItemBase
    {
        private const int UNKNOWN_CMD_ID = -1;
        private const string GLOBAL_SCOPE = "Global::";

        private readonly MsvsCommandTarget m_commandTarget;
        private readonly bool m_shortcutEnabled;
        private readonly string m_shortcutText;
        private CommandBarControl m_control;
        private string m_toolTip;

        protected AddInMenuItemBase(MsvsCommandTarget commandTarget)
            : this(commandTarget, false, null)
        {
        }

        protected AddInMenuItemBase(MsvsCommandTarget commandTarget, bool shortcutEnabled, string shortcutText)
        {
            m_commandTarget = commandTarget;
            m_shortcutEnabled = shortcutEnabled;
            m_shortcutText = shortcutText;
        }

        public abstract string ShortName { get; }

        public abstract string ButtonText { get; }

        /// <summary>
        /// The button's tooltip (its caption until one is set).
        /// </summary>
        public string ToolTip
        {
            get { return m_toolTip ?? ButtonText; }
            set
            {
                m_toolTip = value;
                if (m_control != null)
                    m_control.TooltipText = value;
            }
        }

        public bool SeparatorMenu { get; protected set; }

        public virtual bool ShouldPositionAtEnd
        {
            get { return false; }
        }

        public string FullName
        {
            get { return MsvsCommandTarget.AddNamespaceToName(ShortName); }
        }

        /// <summary>
        /// Registers the command (a copy left by the last session is deleted first) and adds its button to the
        /// menu: first, or last for items placed at the end.
        /// </summary>
        public void AddCommand(CommandBar commandBar)
        {
            DTE2 dte = m_commandTarget.GetDteObject();

            try
            {
                dte.Commands.Item(FullName, UNKNOWN_CMD_ID).Delete();
            }
            catch
            {
            }

            object[] contextGuids = new object[] { };
            Command command = ((Commands2)dte.Commands).AddNamedCommand2(m_commandTarget.GetAddInObject(), ShortName, ButtonText, ToolTip, true, 0,
                ref contextGuids, (int)(vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled),
                (int)vsCommandStyle.vsCommandStyleText, vsCommandControlType.vsCommandControlTypeButton);

            if (m_shortcutEnabled && !string.IsNullOrEmpty(m_shortcutText))
                command.Bindings = new object[] { GLOBAL_SCOPE + m_shortcutText };

            m_control = (CommandBarControl)command.AddControl(commandBar, ShouldPositionAtEnd ? commandBar.Controls.Count + 1 : 1);
        }
    }
}
