/*
 * Actions on a highlighter tab, from activation and options to full reparse.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
  internal enum HighlighterTabActionType
  {
    Activate,
    Deactivate,
    ChangeVisibleRange,
    ChangeConnection,
    SetOptions,
    FullReparse,
    UpdateMetadataErrors
  }
}
