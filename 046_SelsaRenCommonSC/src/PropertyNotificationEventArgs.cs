namespace SelsaRen.Common.SC
{
    using System.ComponentModel;

    /// <summary>
    /// This class contains information about the event is raised when property
    /// value is changed.
    /// </summary>
    public class PropertyNotificationEventArgs : PropertyChangedEventArgs
    {
        #region Private members

        private readonly object m_newValue = null;
        private readonly object m_oldValue = null;

        #endregion // Private members

        #region ctor

        /// <summary>
        /// Create a new instance of <see cref="PropertyNotificationEventArgs"/>
        /// </summary>
        /// <param name="propertyName">Name of the property, that raised the event</param>
        public PropertyNotificationEventArgs(string propertyName) :
            this(propertyName, null, null)
        {
        }

        /// <summary>
        /// Create a new instance of <see cref="PropertyNotificationEventArgs"/>
        /// </summary>
        /// <param name="propertyName">Name of the property, that raised the event</param>
        /// <param name="oldValue">Old value of the property</param>
        /// <param name="newValue">New value of the property</param>
        public PropertyNotificationEventArgs(string propertyName, object oldValue,
            object newValue) :
            base(propertyName)
        {
            m_oldValue = oldValue;
            m_newValue = newValue;
        }

        #endregion //ctor

        #region Public properties

        /// <summary>
        /// New value of the property
        /// </summary>
        public object NewValue
        {
            get { return m_newValue; }
        }

        /// <summary>
        /// Old value of the property
        /// </summary>
        public object OldValue
        {
            get { return m_oldValue; }
        }
        #endregion // Public properties
    }
}
