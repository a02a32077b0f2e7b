namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// Defaults for the external ("other") SQL editor: the program, and its arguments with the file path as {0}.
    /// </summary>
    public class AxEditors
    {
        public const string DefaultOtherEditorString = "notepad.exe";
        public const string DefaultOtherEditorArgsString = "\"{0}\"";
    }
}
