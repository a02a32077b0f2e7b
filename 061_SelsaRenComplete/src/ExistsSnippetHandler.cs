/*
 * A callback that reports whether a snippet with the given name exists.
 */
namespace SelsaRen.Complete
{
    internal delegate bool ExistsSnippetHandler(string snippetName);
}
