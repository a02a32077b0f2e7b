/*
 * A wrapper that pairs an item with a check flag. It raises PropertyChanged for "Checked" only
 * when the flag really changes, so bound lists can follow the check state.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SelsaRen.Trigger.Utility
{
    /// <summary>
    /// Listbox checked item with Checkable property
    /// </summary>
    public class CheckableItem<T> : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts unchecked, so the one-argument constructor yields an unchecked item.
        /// </summary>
        private bool _checked = false;
        public CheckableItem(T item)
        {
            this.Item = item;
        }

        public CheckableItem(T item, bool check)
        {
            this.Item = item;
            // Goes through the setter. Passing false changes nothing, and no handler can be
            // attached yet during construction.
            this.Checked = check;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Item contains check state
        /// </summary>
        public virtual bool Checked
        {
            get { return _checked; }
            set
            {
                // The equality guard suppresses notifications when the same value is assigned
                // again.
                if (_checked != value)
                {
                    _checked = value;
                    OnPropertyChanged("Checked");
                }
            }
        }

        /// <summary>
        /// Item with check state
        /// </summary>
        public virtual T Item { get; private set; }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, so the call is skipped.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
