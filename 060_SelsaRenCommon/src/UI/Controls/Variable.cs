using System.Drawing;

namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// A placeholder the user can insert into a text (an alert's title or e-mail, say): the title and tooltip shown on
    /// its button, the placeholder text inserted, and an icon. Used by 021's alert wizard.
    /// </summary>
    public class Variable
    {
        public Variable(string title, string tooltip, string value, Image image)
        {
            Title = title;
            Tooltip = tooltip;
            Value = value;
            Image = image;
        }

        public string Title { get; }
        public string Tooltip { get; }
        public string Value { get; }
        public Image Image { get; }

        public override string ToString()
        {
            return Title;
        }
    }
}
