/*
 * Marks the target ScriptObject as dropped, leaving its columns and other state as they are.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects
{
    internal class DropObjectAction : ScriptAction
    {
        internal override void ExecuteAction(ScriptObject scriptObject)
        {
            scriptObject.IsDropped = true;
        }
    }
}
