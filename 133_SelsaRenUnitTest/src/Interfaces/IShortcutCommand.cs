/*
 * A command with an id, shortcut and button texts; UpdateShortcut applies a ShortcutDefinition.
 */
namespace SelsaRen.UnitTest.Interfaces
{
    public interface IShortcutCommand
    {
        string CommandId { get; }
        string Shortcut { get; }
        string ButtonText { get; }
        string ToolTip { get; }
        void UpdateShortcut(Data.Options.ShortcutDefinition shortcut);
    }
}
