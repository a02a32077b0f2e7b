namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// The members follow SqlEditorScrollBarType in the same order.
    /// </summary>
    public enum TextEditorScrollBarType
    {
        None,
        Horizontal,
        Vertical,
        Both,
        ForcedHorizontal,
        ForcedVertical,
        FocedBoth,
    }

    /// <summary>
    /// Plain text editor of the text editor form: the script editor with its own scroll bar setting type.
    /// </summary>
    public class TextEditor : SqlEditor
    {
        public new TextEditorScrollBarType SqlEditorScrollBarType
        {
            get { return (TextEditorScrollBarType)base.SqlEditorScrollBarType; }
            set { base.SqlEditorScrollBarType = (SqlEditorScrollBarType)value; }
        }
    }

    public class TextEditorFind : SqlEditorFind
    {
    }

    public class TextEditorReplace : SqlEditorReplace
    {
    }
}
