/*
 * Base for work queued during indenting and run once the whole tree is indented.
 */
namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    internal abstract class PostProcessIndentTask
    {
        internal abstract void Execute(FormattingOptions options);
    }
}
