/*
 * Holds one changeset entry for a list control: object path, version and display text, which
 * ToString returns so the control shows it.
 */
namespace SelsaRen.SourceControl.Presentation.History.ViewModels
{
    public class ChangesetsAsSource
    {
        public ChangesetsAsSource(string path, string version, string text)
        {
            Path = path;
            Version = version;
            Text = text;
        }

        public string Path { get; set; }
        public string Text { get; set; }
        public string Version { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
