/*
 * Holds editor settings: the current editor type, plus strings naming another editor and its
 * arguments.
 */
using SelsaRen.Common.Editor;

namespace SelsaRen.Common.UI.Forms
{
    public interface IEditorOptions
    {
        EditorType CurrentEditorType { get; set; }

        string OtherEditorString { get; set; }

        string OtherEditorArguments { get; set; }
    }
}
