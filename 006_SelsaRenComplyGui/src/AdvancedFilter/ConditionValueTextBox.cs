using System;
using System.Collections;
using System.Linq;
using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.AdvancedFilter
{
    /// <summary>
    /// A condition value typed as text: one value, the text box's content.
    /// </summary>
    public class ConditionValueTextBox : UserControl, IConditionValueControl
    {
        public ConditionValueTextBox()
        {
            innerTextBox = new TextBox();
            innerTextBox.TextChanged += (s, e) =>
            {
                if (ValuesChanged != null)
                    ValuesChanged(this, new ValuesChangedEventArgs(new[] { innerTextBox.Text }));
                if (PreviewContentChanged != null)
                    PreviewContentChanged(this, EventArgs.Empty);
            };
            Content = innerTextBox;
        }

        public TextBox innerTextBox { get; private set; }

        public event EventHandler PreviewContentChanged;

        public event EventHandler<ValuesChangedEventArgs> ValuesChanged;

        public string PreviewContent
        {
            get { return innerTextBox.Text; }
        }

        public bool SupportsInlineEditing
        {
            get { return true; }
        }

        public void ControlLoaded(ItemConditionProperty conditionProperty, IEnumerable values)
        {
            innerTextBox.Text = values == null ? string.Empty : string.Join(", ", values.Cast<object>());
        }
    }
}
