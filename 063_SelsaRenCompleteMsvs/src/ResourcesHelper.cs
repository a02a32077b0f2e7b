using SelsaRen.Complete.Properties;

namespace SelsaRen.Complete.Msvs
{
    /// <summary>
    /// The add-in's menu captions, tooltips and messages, read from 061's
    /// strings (the same texts 062's menus show). 061 has no texts for the on/off tooltips of its two toggles: they
    /// are written here.
    /// </summary>
    internal static class ResourcesHelper
    {
        internal static string AutocompleteEnabledMenu
        {
            get { return GuiStrings.MIT_ENABLE_AUTOCOMPLETE; }
        }

        internal static string AutocompleteDisabledMenu
        {
            get { return GuiStrings.MIT_DISABLE_AUTOCOMPLETE; }
        }

        internal static string AutocompleteEnabledTooltip
        {
            get { return "Turn autocomplete on"; }
        }

        internal static string AutocompleteDisabledTooltip
        {
            get { return "Turn autocomplete off"; }
        }

        internal static string AutoreplacementEnabledMenu
        {
            get { return GuiStrings.MIT_ENABLE_AUTOREPLACE; }
        }

        internal static string AutoreplacementDisabledMenu
        {
            get { return GuiStrings.MIT_DISABLE_AUTOREPLACE; }
        }

        internal static string AutoreplacementEnabledTooltip
        {
            get { return "Turn auto-replacement on"; }
        }

        internal static string AutoreplacementDisabledTooltip
        {
            get { return "Turn auto-replacement off"; }
        }

        internal static string SyntaxCheckEnabledMenu
        {
            get { return GuiStrings.SYNTAX_CHECK_ENABLED_MENU; }
        }

        internal static string SyntaxCheckDisabledMenu
        {
            get { return GuiStrings.SYNTAX_CHECK_DISABLED_MENU; }
        }

        internal static string SyntaxCheckIsDisabled
        {
            get { return GuiStrings.SYNTAX_CHECK_DISABLED; }
        }

        internal static string ConnectToServerMenu
        {
            get { return GuiStrings.CONNECT_TO_SERVER_MENU; }
        }

        internal static string ChangeConnectionMenu
        {
            get { return GuiStrings.CHANGE_CONNECTION_MENU; }
        }

        internal static string NoScriptWindowMessage
        {
            get { return GuiStrings.NO_SCRIPT_WINDOW_MESSAGE; }
        }
    }
}
