using System;
using System.Collections;

namespace SelsaRen.Comply.Gui
{
    /// <summary>
    /// Carries the values a condition value control reports when its selection changes.
    /// </summary>
    public class ValuesChangedEventArgs : EventArgs
    {
        public IEnumerable NewValues { get; private set; }

        public ValuesChangedEventArgs(IEnumerable newValues)
        {
            NewValues = newValues;
        }

        /// <summary>
        /// A control with one value (the custom reports' combo box) reports it alone.
        /// </summary>
        public ValuesChangedEventArgs(object newValue)
        {
            NewValues = new[] { newValue };
        }
    }
}
