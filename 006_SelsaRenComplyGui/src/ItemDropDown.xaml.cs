/*
 * A button-style WPF drop-down that lists the items of Source in a menu and shows the selected
 * item as its content. A left click opens innerMenu, clicking a menu item selects it, and a right
 * mouse press steps to the next item through a private wrap-around enumerator. Property setters go
 * through Proxy, and the change callbacks set up in the constructor keep Content, the menu's
 * display path and the enumerator in step with SelectedItem, DisplayMemberPath and Source.
 * SelectedValue maps between items and a member value by searching Source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using SelsaRen.Comply;

namespace SelsaRen.Comply.Gui
{
    public partial class ItemDropDown : ConditionButtonBase, INotifyPropertyChanged, INotifyPropertyChangedAggregated
    {
        private ValueEnumerator _valueEnumerator;
        private IEnumerable _source;
        private object _selectedItem;
        private string _displayMemberPath;
        private string _selectedValueMemberPath;

        public ItemDropDown()
        {
            InitializeComponent();

            Debug.Assert(ContextMenu != null);

            // With the context menu removed, a right click opens no menu, so the MouseDown handler
            // below can use the right button to cycle items.
            this.ContextMenu = null;

            Proxy = new NotifyPropertyChangedAggregated<ItemDropDown>(this);

            // With one placeholder entry, a right click before Source is set wraps the index back
            // to 0 and selects that placeholder.
            _valueEnumerator = new ValueEnumerator(new List<string> { "Source not set" });// initialize enumerator with trash

            innerMenu.PlacementTarget = this;
            innerMenu.Opened += (s, e) => IsMenuOpened = true;
            innerMenu.Closed += (s, e) => IsMenuOpened = false;
            // For example, a 120-wide button and a 150-wide menu give a MenuButtonDelta of 30; Abs
            // makes the result the same whichever element is wider.
            innerMenu.Opened += (s, e) => innerMenu.MenuButtonDelta = Math.Abs(ActualWidth - innerMenu.ActualWidth);
            Click += (s, e) => innerMenu.IsOpen = true;
            // Only a right-button press advances the selection; the left button is handled by
            // Click, which opens the menu.
            MouseDown += (s, e) =>
                {
                    if (e.RightButton == MouseButtonState.Pressed)
                        SelectedItem = _valueEnumerator.GetNextValue();
                };

            // Item containers exist only after generation finishes, so the per-item Click handlers
            // that select the clicked item are attached once the status reaches
            // ContainersGenerated.
            innerMenu.ItemContainerGenerator.StatusChanged += (s, ss) =>
                {
                    if (innerMenu.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                        innerMenu.Items.CastToBase<object>().
                            Foreach(p => (innerMenu.ItemContainerGenerator.ContainerFromItem(p) as MenuItem).Click += (e, ee) => { SelectedItem = p; });
                };
            // A null selection leaves Content and the enumerator index as they were; otherwise the
            // enumerator moves to the new item, so the next right click continues from it.
            Proxy.Property(p => p.SelectedItem).WhenChangedExecute((a, b) =>
                                                        {
                                                            if (SelectedItem != null)
                                                            {
                                                                Content = DisplayMemberPath.IsNotNullOrWhitespace() ? SelectedItem.GetValueForProperty(DisplayMemberPath) : SelectedItem;
                                                                _valueEnumerator.CurrentValue = SelectedItem;
                                                            }
                                                        });
            Proxy.Property(p => p.DisplayMemberPath).WhenChangedExecute((a, b) =>
                                                        {
                                                         innerMenu.DisplayMemberPath = DisplayMemberPath;   
                                                        });

            Proxy.Property(p => p.Source).WhenChangedExecute((a, b) =>
                                                        {
                                                            // SelectedValue is read before ItemsSource and the
                                                            // enumerator change, so the old selection can be
                                                            // looked up again in the new Source.
                                                            var sourceValue = SelectedValue;

                                                            innerMenu.ItemsSource = Source;
                                                            
                                                            // The enumerator takes a snapshot of the values, so
                                                            // later changes to the source collection are not
                                                            // seen. An empty Source gives an enumerator with no
                                                            // current value.
                                                            _valueEnumerator = new ValueEnumerator(Source);

                                                            // With no prior value, the enumerator's index 0
                                                            // picks the first item, or null for an empty Source;
                                                            // a prior value that is missing from the new Source
                                                            // leaves the old SelectedItem in place.
                                                            if (sourceValue == null)
                                                                SelectedItem = _valueEnumerator.CurrentValue;
                                                            else
                                                                SelectedValue = sourceValue;
                                                        });
        }

        /// <summary>
        /// Hides the base class Proxy, typed to this control, so the property lambdas below can
        /// name ItemDropDown members.
        /// </summary>
        public new NotifyPropertyChangedAggregated<ItemDropDown> Proxy { get; private set; }
        public IEnumerable Source
        {
            get { return _source; }
            set { Proxy.SetProperty(p => p.Source, ref _source, value); }
        }
        // Not proved to recognize changes of collection used as source (Source), 
        // can be used to set SelectedItem (by converson to LoookUp's Item)
        public object SelectedValue
        {
            // Gives null when nothing is selected; otherwise gives the member at
            // SelectedValueMemberPath, or the item itself when that path is blank.
            get { return SelectedItem == null ? null : (SelectedValueMemberPath.IsNotNullOrWhitespace()
                    ? SelectedItem.GetValueForProperty(SelectedValueMemberPath) : SelectedItem); }
            set
            {
                // A null Source counts as an empty list, so the lookup finds nothing and the
                // selection is unchanged.
                var source = Source ?? new List<object>();

                var lookUp = SelectedValueMemberPath.IsNotNullOrWhitespace()
                                 ? source.CastToBase<object>()
                                       .FirstOrDefault(o => o.GetValueForProperty(SelectedValueMemberPath).Equals(value))
                                 : source.CastToBase<object>()
                                       .FirstOrDefault(o => o.Equals(value));

                // Only a match changes the selection, so setting a value that is absent from
                // Source never clears SelectedItem.
                if (lookUp != null)
                    SelectedItem = lookUp;
            }
        }
        public object SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set { Proxy.SetProperty(p => p.SelectedItem, ref _selectedItem, value); }
        }
        public string DisplayMemberPath
        {
            get { return _displayMemberPath; }
            set { Proxy.SetProperty(p => p.DisplayMemberPath, ref _displayMemberPath, value); }
        }
        public string SelectedValueMemberPath
        {
            get { return _selectedValueMemberPath; }
            set { Proxy.SetProperty(p => p.SelectedValueMemberPath, ref _selectedValueMemberPath, value); }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the given name only when there are subscribers.
        /// </summary>
        void INotifyPropertyChangedAggregated.OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Copies the values into its own list and keeps an index into it that wraps from the end
        /// back to the start.
        /// </summary>
        private class ValueEnumerator
        {
            public IEnumerable Values { get { return _values; } }
            List<object> _values = new List<object>();
            int _index;

            public ValueEnumerator(IEnumerable values)
            {
                _values.AddRange(values.CastToBase<object>());
            }
            public object GetNextValue()
            {
                // Increments, then wraps: with three values, index 2 becomes 3 and resets to 0.
                _index++;

                if (_index >= _values.Count) _index = 0;

                return CurrentValue;
            }
            public object CurrentValue
            {
                // An empty list yields null instead of indexing into it.
                get { return _values.Count == 0 ? null : _values[_index]; }
                // Moves the index to the first position where List.IndexOf finds the value, so
                // with duplicates the earliest copy is used.
                set { _index = _values.IndexOf(value); }
            }
        }
    }

    /// <summary>
    /// A ContextMenu with a MenuButtonDelta dependency property that defaults to 0.0; ItemDropDown
    /// sets it to the width difference each time its menu opens.
    /// </summary>
    public class ContextMenuBase : ContextMenu
    {
        public static readonly DependencyProperty MenuButtonDeltaProperty = 
            DependencyProperty.Register("MenuButtonDelta", typeof(double), typeof(ContextMenuBase), new PropertyMetadata(0.0));
        
        public double MenuButtonDelta
        {
            get { return (double)GetValue(MenuButtonDeltaProperty); }
            set { SetValue(MenuButtonDeltaProperty, value); }
        }
    }
}
