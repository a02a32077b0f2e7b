using System;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Comply.Shared.Alerts;

namespace SelsaRen.Comply.Gui
{
    /// <summary>
    /// A field a condition can filter on, as the condition value controls read it: its name, the
    /// values offered and how each value is shown and stored.
    /// </summary>
    public partial class ItemConditionProperty
    {
        public ItemConditionProperty()
        {
        }

        /// <summary>
        /// control is handed to the value control (CustomData); propertyName, when set, is the
        /// event field the condition is stored under (Tag) where name only tells entries apart.
        /// </summary>
        public ItemConditionProperty(string name, Type controlType, object control = null, string description = null,
            IEnumerable items = null, string displayMemberPath = null, string valueMemberPath = null, bool singleSelectOnly = false,
            IEnumerable<MatchingOperation> matchingOperations = null, string propertyName = null, object affectedModel = null,
            string parentType = null)
        {
            Name = name;
            ControlType = controlType;
            CustomData = control;
            Description = description;
            PossibleValues = items;
            DisplayMemberPath = displayMemberPath;
            SelectedMemberPath = valueMemberPath;
            IsMultipleSelection = !singleSelectOnly;
            MatchingOperations = matchingOperations;
            Tag = propertyName;
            AffectedModel = affectedModel;
            ParentType = parentType;
        }

        public string Name { get; set; }

        public Type ControlType { get; set; }

        public object CustomData { get; set; }

        public string Description { get; set; }

        public IEnumerable PossibleValues { get; set; }

        public string DisplayMemberPath { get; set; }

        public string SelectedMemberPath { get; set; }

        public bool IsMultipleSelection { get; set; }

        public IEnumerable<MatchingOperation> MatchingOperations { get; set; }

        public object Tag { get; set; }

        public object AffectedModel { get; set; }

        public string ParentType { get; set; }
    }
}
