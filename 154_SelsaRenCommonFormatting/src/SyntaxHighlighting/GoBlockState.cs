/*
 * State of a GO block, with explicit values 0 to 2.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
  internal enum GoBlockState
  {
    Unmodified = 0,
    Processed = 1,
    Modified = 2
  }
}
