// Stand-in for Telerik's RadDateTimePicker (Telerik UI for WPF, not served by NuGet): the WPF date picker, with the picked value as a nullable DateTime
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
    public class RadDateTimePicker : DatePicker
    {
        public static readonly DependencyProperty SelectedValueProperty = DependencyProperty.Register(
            "SelectedValue", typeof(DateTime?), typeof(RadDateTimePicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((RadDateTimePicker)d).OnSelectedValueChanged(e)));

        public event SelectionChangedEventHandler SelectionChanged;

        public RadDateTimePicker()
        {
            SelectedDateChanged += (s, e) => SelectedValue = SelectedDate;
        }

        public DateTime? SelectedValue
        {
            get { return (DateTime?)GetValue(SelectedValueProperty); }
            set { SetValue(SelectedValueProperty, value); }
        }

        private void OnSelectedValueChanged(DependencyPropertyChangedEventArgs e)
        {
            SelectedDate = (DateTime?)e.NewValue;
            if (SelectionChanged != null)
            {
                SelectionChanged(this, new SelectionChangedEventArgs(System.Windows.Controls.Primitives.Selector.SelectionChangedEvent,
                    e.OldValue == null ? new object[0] : new[] { e.OldValue }, e.NewValue == null ? new object[0] : new[] { e.NewValue }));
            }
        }
    }
}
