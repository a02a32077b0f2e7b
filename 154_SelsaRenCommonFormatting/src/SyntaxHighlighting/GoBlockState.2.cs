/*
 * States of a GO block; Unmodified is the default, value zero.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    internal enum GoBlockState
    {
        Unmodified,
        Processed,
        Modified
    }
}
