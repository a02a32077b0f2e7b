using SelsaRen.Common.MergeDiff.Configuration;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SelsaRen.Common.MergeDiff.Commands.Shortcuts
{
    /// <summary>
    /// Represents a shortcut settings that is loaded from file
    /// </summary>
    public class ShortcutItem
    {
        private string m_id = null;

        [XmlIgnore]
        public Keys BindingKey { get; set; }

        /// <summary>
        /// Converted details from the file
        /// </summary>
        [XmlAttribute("Binding")]
        public string BindingKeyText
        {
            // The XML holds the text form, converted through AllowedShortcuts, while code works
            // with the Keys value.
            get { return AllowedShortcuts.GetStringFromKey(BindingKey); }
            set { BindingKey = AllowedShortcuts.GetKeyFromString(value); }
        }

        [XmlIgnore]
        public DelegateCommand Command { get; set; }
        /// <summary>
        /// Description of the command
        /// Optional
        /// </summary>
        [XmlAttribute]
        public string Description { get; set; }

        /// <summary>
        /// When the shortcut will be executed
        /// Optional
        /// </summary>
        [XmlAttribute("FocusedViewType")]
        public string FocusedViewType { get; set; }

        /// <summary>
        /// This is a unique key, based on the property name
        /// (ie: exportTablesCommand)
        /// </summary>
        [XmlAttribute]
        public string Id
        {
            get { return m_id; }
            // This setter also runs during XML deserialization. Command is null when no generator
            // exists or FromId finds no match.
            set { m_id = value; Command = CommandsFactory.FromId(value); }
        }

        /// <summary>
        /// More readable version of the Id
        /// Optinal
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Will be flaged by Configuration in case the BindingKeyText translation failed to be parsed
        /// </summary>
        [XmlIgnore]
        public bool SuccesfullyBind { get; set; }

        /// <summary>
        /// Creates a copy of the current instance
        /// </summary>
        public ShortcutItem Clone()
        {
            // m_id is assigned directly so the Id setter's FromId lookup is skipped. The Command
            // reference is shared with the source.
            return new ShortcutItem()
            {
                m_id = m_id,
                Name = Name,
                Description = Description,
                BindingKey = BindingKey,
                Command = Command,
                FocusedViewType = FocusedViewType
            };
        }

        public override string ToString()
        {
            return Name + " (" + BindingKeyText + ")";
        }

        /// <summary>
        /// Replace the current instance properties from the input value
        /// </summary>
        /// <param name="other"></param>
        public void Update(ShortcutItem other)
        {
            // A null source only clears the binding and scopes it to "MainWindow". Id, Name,
            // Description and Command are kept.
            if (other == null) { BindingKey = Keys.None; FocusedViewType = "MainWindow"; return; }

            // Assigned to the field so other.Command is kept rather than looked up again by Id.
            m_id = other.m_id;
            Name = other.Name;
            Description = other.Description;
            BindingKey = other.BindingKey;
            Command = other.Command;
            FocusedViewType = other.FocusedViewType;
        }
    }
}
