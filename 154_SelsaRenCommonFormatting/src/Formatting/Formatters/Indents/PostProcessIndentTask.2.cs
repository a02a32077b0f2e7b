namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    /// <summary>
    /// Deferred work that is queued during the indent walk and run once the walk finishes.
    /// </summary>
    internal abstract class PostProcessIndentTask
    {
        internal abstract void Execute(FormattingOptions options);
    }
}
