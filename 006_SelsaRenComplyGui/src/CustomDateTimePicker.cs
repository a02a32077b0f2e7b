/*
 * Extends RadDateTimePicker with a boolean dependency property that is true only while the mouse
 * is over the picker and keyboard focus is outside it, so bindings or triggers can react to hover
 * without focus.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace SelsaRen.Comply.Gui
{
    public class CustomDateTimePicker : RadDateTimePicker
    {
        /// <summary>
        /// Registered with a default of false, so a new picker reports no hover until the mouse
        /// enters.
        /// </summary>
        public static readonly DependencyProperty IsMouseOverWhenNotFocusedProperty = DependencyProperty.Register("IsMouseOverWhenNotFocused", typeof(bool), typeof(CustomDateTimePicker), new PropertyMetadata(false));

        public CustomDateTimePicker()
        {
            // Mouse enter and leave change the flag only while focus is outside the picker.
            MouseEnter += (s, e) =>
            {
                if (!IsKeyboardFocusWithin) IsMouseOverWhenNotFocused = true;
            };
            MouseLeave += (s, e) =>
            {
                if (!IsKeyboardFocusWithin) IsMouseOverWhenNotFocused = false;
            };
            IsKeyboardFocusWithinChanged += (s, e) =>
            {
                // Gaining or losing focus clears the flag, so a focused picker never shows
                // the hover state.
                IsMouseOverWhenNotFocused = false;
            };
        }
        /// <summary>
        /// CLR wrapper that reads and writes the dependency property's value.
        /// </summary>
        public bool IsMouseOverWhenNotFocused
        {
            get
            {
                return (bool) GetValue(IsMouseOverWhenNotFocusedProperty);
            }
            set
            {
                SetValue(IsMouseOverWhenNotFocusedProperty, value);
            }
        }
    }
}
