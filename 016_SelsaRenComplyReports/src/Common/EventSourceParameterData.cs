/*
 * Builds the event-source checklist used as a report parameter: each item pairs an EventSources
 * value with a selected flag and a display name, and the value class holds the list and projects
 * the checked sources. InitEventSourceParameterValue must run before SelectedEventSources is read,
 * because EventSourceItems stays null until then. GetItems is the one place that defines the three
 * items and their starting checks, and both initialisation and the text-to-enum lookup use it.
 */
using SelsaRen.Comply.Plugins.Shared;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Types.Entities;
using System;
using System.Collections.Generic;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Reflection;

namespace SelsaRen.Comply.Reports.Common
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class EventSourceParameterItem : NotifyPropertyChanged<EventSourceParameterItem>
    {
        #region **********FIELDS**********
        private bool m_isSelected;
        #endregion **********FIELDS**********

        #region  **********PROPERTIES**********
        public EventSources EventSource { get; set; }
        public bool IsSelected
        {
            get
            {
                return m_isSelected;
            }
            set
            {
                // Notification is raised only on a real change, so setting the same value twice
                // notifies once.
                if (m_isSelected != value)
                {
                    m_isSelected = value;
                    this.OnPropertyChanged(p => p.IsSelected);
                }
            }
        }
        public string EventSourceName
        {
            get{
                // Computed from EventSource on each read and never stored, so it always follows
                // the current source.
                return EventView.GetEventSourceName(EventSource);
            }
        }
        #endregion  **********PROPERTIES**********
    }

    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class EventSourceParameterValue
    {
        #region **********PROPERTIES**********
        public List<EventSourceParameterItem> EventSourceItems { get; set; }
        public List<EventSources> SelectedEventSources
        {
            get
            {
                // Order follows EventSourceItems, so with the defaults and the internal item
                // removed this yields API, then SelsaRen.
                return (from esi in EventSourceItems where esi.IsSelected
                        select esi.EventSource).ToList();
            }
        }
        #endregion **********PROPERTIES**********

        #region  **********METHODS**********
        public void InitEventSourceParameterValue(bool showInternal)
        {
            EventSourceItems = GetItems();
            // With showInternal false, the SelsaRenComplyInternal item is dropped and API and
            // SelsaRen are left, both selected; GetItems always includes that item, so Remove
            // finds it.
            if(!showInternal)
               EventSourceItems.Remove(EventSourceItems.FirstOrDefault(i=>i.EventSource==EventSources.SelsaRenComplyInternal));
        }

        /// <summary>
        /// Returns enum value from its text description
        /// </summary>
        public static EventSources EnumFromText(string eventSourceText)
        {
            // The match runs against a fresh list, and the text must equal a name from
            // EventView.GetEventSourceName for one of the three sources, since no match gives null
            // and reading EventSource from it throws.
            return GetItems().FirstOrDefault(esi => esi.EventSourceName == eventSourceText).EventSource;
        }

        /// <summary>
        /// Returns the list of parameters with available event sources and their default check state
        /// </summary>
        private static List<EventSourceParameterItem> GetItems()
        {
            // API and SelsaRen start selected and SelsaRenComplyInternal starts cleared; new
            // instances are built on every call, so callers never share items.
            return  new[] { EventSources.API, EventSources.SelsaRen, EventSources.SelsaRenComplyInternal }.Select(
                    es => new EventSourceParameterItem() { IsSelected = es != EventSources.SelsaRenComplyInternal, EventSource = es }).ToList();
        }
        #endregion **********METHODS**********
    }
}
