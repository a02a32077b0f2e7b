using System.Windows;
using System.Windows.Controls;

namespace SelsaRen.Comply.Gui
{
    /// <summary>
    /// The button the condition editor's drop-downs are built on; IsMenuOpened tells whether its
    /// menu is open.
    /// </summary>
    public class ConditionButtonBase : Button
    {
        public static readonly DependencyProperty IsMenuOpenedProperty =
            DependencyProperty.Register("IsMenuOpened", typeof(bool), typeof(ConditionButtonBase), new PropertyMetadata(false));

        public bool IsMenuOpened
        {
            get { return (bool)GetValue(IsMenuOpenedProperty); }
            set { SetValue(IsMenuOpenedProperty, value); }
        }
    }
}
