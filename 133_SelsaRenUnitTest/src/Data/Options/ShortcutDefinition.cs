using System.Windows.Forms;
using System.Xml.Serialization;

namespace SelsaRen.UnitTest.Data.Options
{
    /// <summary>
    /// Keyboard shortcut of a command, kept in the options.
    /// </summary>
    [XmlRoot(ElementName = "Shortcut", IsNullable = false)]
    public class ShortcutDefinition
    {
        /// <summary>
        /// Gets or sets the command id (full name of the command's type).
        /// </summary>
        [XmlAttribute("Id")]
        public string Id { get; set; }

        [XmlAttribute("Keys")]
        public Keys KeyData { get; set; }

        [XmlAttribute("Enabled")]
        public bool ShortcutEnabled { get; set; }

        [XmlIgnore]
        public bool IsEmpty
        {
            get { return !ShortcutEnabled || (KeyData & Keys.KeyCode) == Keys.None; }
        }

        public ShortcutDefinition()
        {
        }

        public ShortcutDefinition(KeyEventArgs keys)
        {
            KeyData = keys.KeyData;
        }

        public override string ToString()
        {
            if (IsEmpty)
                return string.Empty;
            string text = string.Empty;
            if ((KeyData & Keys.Control) == Keys.Control)
                text += "Ctrl+";
            if ((KeyData & Keys.Shift) == Keys.Shift)
                text += "Shift+";
            if ((KeyData & Keys.Alt) == Keys.Alt)
                text += "Alt+";
            return text + (KeyData & Keys.KeyCode);
        }
    }
}
