using System.Collections;

namespace SelsaRen.Comply.Gui
{
    /// <summary>
    /// A field a condition can filter on, as the condition value controls read it: its name, the
    /// values offered and how each value is shown and stored.
    /// </summary>
    public class ItemConditionProperty
    {
        public string Name { get; set; }

        public IEnumerable PossibleValues { get; set; }

        public string DisplayMemberPath { get; set; }

        public string SelectedMemberPath { get; set; }

        public bool IsMultipleSelection { get; set; }
    }
}
