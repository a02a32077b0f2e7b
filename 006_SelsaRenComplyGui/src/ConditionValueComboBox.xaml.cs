/*
 * Edits a condition's value either as a list of checkable items or as a single selection in a
 * combo box, depending on the condition property's IsMultipleSelection. ControlLoaded must run
 * before PreviewContent is read, because it stores the condition property and fills _source with
 * Wrapper items. Each Wrapper's name comes from DisplayMemberPath and its value from
 * SelectedMemberPath. In multi mode, a change to any item's Check rewrites the box text, raises
 * PreviewContentChanged and reports all checked values, and typed comma-separated names set the
 * checks back. In single mode, each text change reports the matching item's value or the raw text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace SelsaRen.Comply.Gui
{
    /// <summary>
    /// Interaction logic for ConditionValueComboBox.xaml
    /// </summary>
    public partial class ConditionValueComboBox : UserControl, IConditionValueControl
    {
        /// <summary>
        /// Set in ControlLoaded; PreviewContent dereferences it, so it needs ControlLoaded to have
        /// run first.
        /// </summary>
        private ItemConditionProperty _conditionProperty;

        /// <summary>
        /// Items behind whichever list is shown: Name is displayed and matched against typed text,
        /// and Value is what ValuesChanged reports.
        /// </summary>
        private List<Wrapper> _source = new List<Wrapper>();
        /// <summary>
        /// Pairs a display name with its value and a check flag; Check raises change notification
        /// through SetProperty, which the multi-select handlers subscribe to.
        /// </summary>
        private class Wrapper : NotifyPropertyChanged<Wrapper>
        {
            public string Name { get; set; }
            public object Value { get; set; }

            private bool _check;
            public bool Check
            {
                get { return _check; }
                set { SetProperty(p => p.Check, ref _check, value); }
            }

            public Wrapper(string name, object value, bool check)
            {
                Name = name;
                Value = value;
                Check = check;
            }

            /// <summary>
            /// Returning Name means any display or text lookup that falls back on ToString sees the
            /// name, not the value.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }

        }
        public ConditionValueComboBox()
        {
            InitializeComponent();
        }

        #region IConditionValueControl Members

        public event EventHandler PreviewContentChanged;
        public event EventHandler<ValuesChangedEventArgs> ValuesChanged;

        public string PreviewContent
        {
            get
            {
                // Multi mode joins checked names in list order, e.g. items A, B, C with A and C
                // checked give "A, C"; single mode gives the selected name or null when nothing is
                // selected.
                if (_conditionProperty.IsMultipleSelection)
                    return string.Join(", ", 
                        _source.Where(p => p.Check).
                        Select(p => p.Name));
                else
                {
                    var value = (Wrapper)singleSelectionListView.SelectedItem;
                    return value != null ? value.Name : null;
                }
            }
        }
        public bool SupportsInlineEditing
        {
            get { return true; }
        }
        #endregion

        public void ControlLoaded(
            ItemConditionProperty conditionProperty, IEnumerable values)
        {
            _conditionProperty = conditionProperty;
            if (_conditionProperty.IsMultipleSelection)
            {
                _source = conditionProperty.PossibleValues
                    .CastToBase<object>().Select((p) =>
                    {
                        var name = ExtractValue(conditionProperty.DisplayMemberPath, p);
                        var value = ExtractValue(
                            conditionProperty.SelectedMemberPath, p);
                        // An item starts checked when any passed value Equals its extracted value;
                        // null values leave every item unchecked.
                        var check = values == null ? false :
                            values.Cast<object>().Any(
                                (c) => c.Equals(value));

                        return new Wrapper(name.ToString(), value, check);
                    })
                    .ToList();

                _source.Foreach((p) =>
                {
                    p.Property(c => c.Check).WhenChangedExecute((a, b) =>
                    {
                        OnPreviewContentChanged();
                    }, false);

                });

                _source.Foreach((p) =>
                {
                    p.Property(c => c.Check).WhenChangedExecute((a, b) =>
                    {
                        // Reports the values of all currently checked items, not just the one that
                        // changed.
                        OnValueChanged(_source
                            .Where(w => w.Check).Select(w => w.Value));
                    }, false);
                });

                multiSelectionListView.ItemsSource = _source;
                multiSelectionListView.PreviewKeyDown -=
                    (s, e) => HandleKeyDown(multiSelectionListView,
                        _source, e.Key);
                // Pressing a key jumps to the first item whose name starts with that key's
                // character.
                multiSelectionListView.PreviewKeyDown +=
                    (s, e) => HandleKeyDown(multiSelectionListView,
                        _source, e.Key);

                // Registered as a routed handler so text changes from the combo box's inner text
                // box reach it.
                multiSelectionListView.AddHandler
                    (TextBox.TextChangedEvent,
                    new TextChangedEventHandler(multiSelectionListView_TextChanged));

                multiSelectionListView.Visibility = System.Windows.Visibility.Visible;
                // Returning here keeps the single-selection handler and visibility below from
                // applying to multi mode.
                return;
            }
            else
            {
                _source = conditionProperty.PossibleValues
                    .CastToBase<object>()
                    .Select(
                    (p) =>
                    {
                        var name = ExtractValue(conditionProperty.DisplayMemberPath, p);
                        var value =
                            ExtractValue(conditionProperty.SelectedMemberPath, p);

                        return new Wrapper(name.ToString(), value, false);
                    }
                )
                    .ToList();

                // Only the first passed value is used, and SelectedMemberPath is applied to it as
                // well before matching.
                var oldValue = values.CastToBase<object>().FirstOrDefault();
                var tempValue = ExtractValue(conditionProperty.SelectedMemberPath, oldValue);

                singleSelectionListView.ItemsSource = _source;

                // Compared with Equals, so boxed value types match an equal item.
                var wrapper = _source.FirstOrDefault(p => Equals(p.Value, tempValue));

                // With no matching item, the raw value's text is shown instead, or an empty box
                // when it is null.
                if (wrapper != null)
                    singleSelectionListView.SelectedItem = wrapper;
                else
                    singleSelectionListView.Text = tempValue != null ? tempValue.ToString() : string.Empty;
            }

            // Reached only in single-selection mode.
            singleSelectionListView.AddHandler
                     (TextBox.TextChangedEvent, 
                     new TextChangedEventHandler(singleSelectionListView_TextChanged));

            singleSelectionListView.Visibility = System.Windows.Visibility.Visible;
        }

        private void singleSelectionListView_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Text naming an item reports that item's value; any other text is reported raw as
            // the single value.
            var text = singleSelectionListView.Text;
            // String == is ordinal and case-sensitive, and with duplicate names the first item
            // wins.
            var match = _source.FirstOrDefault(p => p.Name == text);
            OnValueChanged(new object[] { match != null ? match.Value : text });
        }

        private void multiSelectionListView_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Empty or whitespace-only text leaves all checks as they are.
            if (!string.IsNullOrWhiteSpace(multiSelectionListView.Text))
            {
                // Splits on commas and trims each piece, and each piece is compared to the item
                // name.
                string[] values = multiSelectionListView.Text.Split(",".ToCharArray())
                    .Select(s => s.Trim()).ToArray();
                // Relies on ItemsSource being the List<Wrapper> assigned in ControlLoaded.
                var source = (List<Wrapper>)multiSelectionListView.ItemsSource;

                source.ForEach((v) =>
                {
                    // Contains on the string array is case-sensitive, so text "A, c" checks an
                    // item named A but not one named C; each assignment can fire the Check
                    // handlers from ControlLoaded.
                    v.Check = values.Contains(v.Name);
                });
            }

        }

        /// <summary>
        /// An empty or whitespace path returns the item itself; otherwise the named property is
        /// read from it.
        /// </summary>
        private object ExtractValue(string propertypath, object value)
        {
            if (propertypath.IsNullOrWhiteSpace())
                return value;

            return Meta.GetValueForProperty(
                    value, propertypath);
        }

        private void HandleKeyDown(ComboBox source, List<Wrapper> data, Key key)
        {
            // VirtualKeyFromKey gives the Win32 virtual-key code; for letters and digits this
            // equals the character code, e.g. Key.A gives 0x41, which is 'A', and the match
            // ignores case.
            var keyChar = KeyInterop.VirtualKeyFromKey(key);
            var firstWrapper = data.FirstOrDefault(
                p => p.Name.ToString().StartsWith(
                    ((char)keyChar).ToString(),
                    StringComparison.InvariantCultureIgnoreCase));

            if (firstWrapper != null)
            {
                var index = data.IndexOf(firstWrapper);
                source.SelectedIndex = index;
                // The container is null when the item has not been generated, so focus is moved
                // only when one exists.
                var container = (ComboBoxItem)source.ItemContainerGenerator.ContainerFromIndex(index);
                if (container != null)
                    container.Focus();
            }
        }

        private void OnPreviewContentChanged()
        {
            // Writing the joined checked names into Text may raise the text-changed handler, which
            // reapplies the same checks.
            multiSelectionListView.Text = PreviewContent;

            if (PreviewContentChanged != null)
                PreviewContentChanged(this, EventArgs.Empty);
        }

        private void OnValueChanged(IEnumerable newValues)
        {
            if (ValuesChanged != null)
                ValuesChanged(this, new ValuesChangedEventArgs(newValues));
        }
    }
}
