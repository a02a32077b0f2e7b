/*
 * Gives the options directory and the shortcut for a command id.
 */
namespace SelsaRen.UnitTest.Interfaces.Settings
{
    public interface IOptionsProvider
    {
        string GetOptionsDir();
        string GetShortcutForCommandId(string commandId);
    }
}
