/*
 * Hooks the indent formatter calls before and after visiting a tagged token's subtree.
 */
namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    internal abstract class IndentTagBase
    {
        internal abstract void ProcessBefore(IndentData data);


        internal abstract void ProcessAfter(IndentData data);
    }
}
