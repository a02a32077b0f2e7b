/*
 * Actions a highlighter tab handles: activation changes, visible range, connection, options, full
 * reparse and metadata-error updates.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Shared.Objects.Database;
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
