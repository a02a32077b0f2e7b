/*
 * A condition-value editor for advanced filters that shows a condition's values as one
 * comma-separated line of text and lets the user pick more values from an object browser window.
 * ControlLoaded must run first: it stores the condition property and values, fills the inner
 * condition text box, and subscribes to its edits so that typed text is split on commas, trimmed
 * and re-raised as this control's ValuesChanged. Button_Click reads the stored property to choose
 * which browser to open. Values picked there come back through c_ValueInserted, which edits the
 * same text box.
 */
using SelsaRen.Comply.Gui.Filter;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using SelsaRen.Comply.Gui.Alerting.Models;
using SelsaRen.Comply.Shared.Packages;

namespace SelsaRen.Comply.Gui.AdvancedFilter
{

    public partial class AdvancedObjectNameValueControl : UserControl, IConditionValueControl
    {

        public AdvancedObjectNameValueControl()
        {
            InitializeComponent();
        }

        private ItemConditionProperty CurrentConditionProperty { get; set; }


        #region IConditionValueControl Members

        public event System.EventHandler PreviewContentChanged;

        public event System.EventHandler<ValuesChangedEventArgs> ValuesChanged;

        public string PreviewContent
        {
            // No preview text is offered; the value is edited inline instead.
            get { return null; }
        }

        public bool SupportsInlineEditing
        {
            get { return true; }
        }

        /// <summary>
        /// Last known value list, which c_ValueInserted checks so that a picked value already
        /// present is not appended twice.
        /// </summary>
        private IEnumerable Values { get; set; }

        public void ControlLoaded(ItemConditionProperty conditionProperty, IEnumerable values)
        {
            Values = values;

            this.CurrentConditionProperty = conditionProperty;

            // The values collapse into one text entry, for example "a" and "b" become "a, b".
            var value = string.Join(", ", values.CastToBase<string>().ToArray());
            conditionTextBox.ControlLoaded(conditionProperty, new string[] { value });

            // A new handler is added on every call, so calling ControlLoaded twice raises
            // ValuesChanged twice per edit.
            conditionTextBox.ValuesChanged += delegate(object s, ValuesChangedEventArgs e)
            {
                // With no subscriber, Values is not updated either, so the duplicate check keeps
                // using older values.
                if (this.ValuesChanged != null)
                {
                    // Only the first new value is read, since the text box holds the whole list as
                    // one string.
                    string t_value = e.NewValues.Cast<string>().FirstOrDefault();
                    if (t_value != null)
                    {
                        // For example "a, b,c" gives "a", "b", "c"; "a,,b" keeps an empty entry
                        // between them.
                        string[] t_values = t_value.Split(',');
                        var newValues = t_values.Select(t => t.Trim());
                        this.ValuesChanged(this, new ValuesChangedEventArgs(newValues));
                        // The stored value is a deferred query, so it is split and trimmed again
                        // each time it is enumerated.
                        this.Values = newValues;
                    }
                    else
                    {
                        // When there is no text value, the arguments are passed on unchanged.
                        this.ValuesChanged(this, e);
                        this.Values = e.NewValues;
                    }
                }
            };
        }

        #endregion

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            UserControl control = null;

            // Null when the edited model is not an alert, and then the browser gets no server
            // list.
            var alert = CurrentConditionProperty.AffectedModel as AlertViewModel;

            // Object and schema names share one browser type; the second constructor argument
            // (false here, true below) is all that differs.
            if (CurrentConditionProperty.Name == @_<AuditEvent>.GetName(p => p.ObjectName))
            {
                ObjectBrowserControl browser = new ObjectBrowserControl();
                browser.ValueInserted += c_ValueInserted;
                ObjectBrowserControlViewModel viewModel = new ObjectBrowserControlViewModel((MainViewModel)CurrentConditionProperty.CustomData, false);
                if (alert != null)
                    viewModel.Servers = alert.Alert.Servers.Select(s => s.Name);
                browser.ControlInitialize(viewModel);
                control = browser;
            }
            else if (CurrentConditionProperty.Name == @_<AuditEvent>.GetName(p => p.SchemaName))
            {
                ObjectBrowserControl browser = new ObjectBrowserControl();
                browser.ValueInserted += c_ValueInserted;
                ObjectBrowserControlViewModel viewModel = new ObjectBrowserControlViewModel((MainViewModel)CurrentConditionProperty.CustomData, true);
                if (alert != null)
                    viewModel.Servers = alert.Alert.Servers.Select(s => s.Name);
                browser.ControlInitialize(viewModel);
                control = browser;
            }
            else
            {
                // Any property name not matched below falls back to the application filter.
                ObjectFilterType filterType = ObjectFilterType.Application;
                if (CurrentConditionProperty.Name == @_<AuditEvent>.GetName(p => p.ApplicationName))
                    filterType = ObjectFilterType.Application;
                else if (CurrentConditionProperty.Name == @_<AuditEvent>.GetName(p => p.DatabaseName))
                    filterType = ObjectFilterType.Database;
                else if (CurrentConditionProperty.Name == @_<AuditEvent>.GetName(p => p.LoginName))
                    filterType = ObjectFilterType.Login;
                else if (CurrentConditionProperty.Name == @_<AuditEvent>.GetName(p => p.ClientHostName))
                    filterType = ObjectFilterType.ClientHostName;

                ServerObjectBrowserControl serverBrowser = new ServerObjectBrowserControl();
                serverBrowser.ValueInserted += c_ValueInserted;
                // Known possible values are handed over as strings, or null when the property has
                // none.
                ServerObjectBrowserControlViewModel viewModel = new ServerObjectBrowserControlViewModel((MainViewModel)CurrentConditionProperty.CustomData, filterType, CurrentConditionProperty.PossibleValues != null ? CurrentConditionProperty.PossibleValues.Cast<string>() : null);
                if (alert != null)
                    viewModel.Servers = alert.Alert.Servers.Select(s => s.Name);
                serverBrowser.ControlInitialize(viewModel);
                control = serverBrowser;
            }

            // The chosen browser opens in a fixed-size container window centred on the screen.
            ContainerFormHelper.ShowInContainerForm(control, delegate(ContainerForm p)
            {
                p.MinHeight = 600;
                p.MinWidth = 600;
                p.ResizeMode = ResizeMode.NoResize;
                p.Title = "Object browser";
                p.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            });
        }

        private void c_ValueInserted(object sender, SelsaRen.Comply.Shared.EventArgs<string> e)
        {
            // An empty box takes the picked value as is; otherwise it is appended after ", "
            // unless Values already holds that exact string.
            if (conditionTextBox.innerTextBox.Text.IsNullOrWhiteSpace())
            {
                conditionTextBox.innerTextBox.Text = e.Value;
            }
            else if (!Values.Cast<string>().Contains(e.Value))
                conditionTextBox.innerTextBox.AppendText(", " + e.Value);
        }
    }
}
