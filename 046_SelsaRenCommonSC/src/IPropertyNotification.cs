using System;

namespace SelsaRen.Common.SC
{
    /// <summary>
    /// A property change notice that carries the old and the new value.
    /// </summary>
    public interface IPropertyNotification
    {
        event EventHandler<PropertyNotificationEventArgs> PropertyNotificationChanged;
    }
}
