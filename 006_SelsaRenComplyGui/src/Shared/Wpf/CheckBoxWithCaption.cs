using System.Windows;
using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.Shared.Controls.Wpf
{
    /// <summary>
    /// Check box whose caption is given as Text.
    /// </summary>
    public class CheckBoxWithCaption : CheckBox
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(CheckBoxWithCaption),
                new PropertyMetadata(null, (d, e) => ((CheckBoxWithCaption)d).Content = e.NewValue));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
    }
}
