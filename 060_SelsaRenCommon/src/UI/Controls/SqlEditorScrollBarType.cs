/*
 * Selects which scroll bars an SQL editor shows, including forced variants.
 */
namespace SelsaRen.Common.UI.Controls
{
    public enum SqlEditorScrollBarType
    {
        None,
        Horizontal,
        Vertical,
        Both,
        ForcedHorizontal,
        ForcedVertical,
        FocedBoth,
    }
}
