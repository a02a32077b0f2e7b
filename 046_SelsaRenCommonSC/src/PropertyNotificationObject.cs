/*
 * Raises two separate change events for derived classes: the name-only overloads raise
 * PropertyChanged, while the overload taking old and new values raises only
 * PropertyNotificationChanged.
 */
using System;
using System.ComponentModel;


namespace SelsaRen.Common.SC
{
    public class PropertyNotificationObject : IPropertyNotification, INotifyPropertyChanged
    {
        [field:NonSerialized] /* This event cannot participate in serialization. */
        public event PropertyChangedEventHandler PropertyChanged;
        [field:NonSerialized] /* This event cannot participate in serialization. */
        public event EventHandler<PropertyNotificationEventArgs> PropertyNotificationChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            var e = new PropertyChangedEventArgs(propertyName);

            OnPropertyChanged(e);
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Virtual, so a derived class can add to the value-carrying notification or override it
        /// without calling the base, in which case PropertyNotificationChanged is not raised.
        /// </summary>
        protected virtual void OnPropertyNotificationChanged(PropertyNotificationEventArgs e)
        {
            PropertyNotificationChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Does not raise PropertyChanged; callers that need both events must also call a name-only
        /// overload.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object oldValue, object newValue)
        {
            var e = new PropertyNotificationEventArgs(propertyName, oldValue, newValue);

            OnPropertyNotificationChanged(e);
        }
    }
}
