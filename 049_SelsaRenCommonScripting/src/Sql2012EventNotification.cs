namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents user defined EventNotification for Sql2012
    /// </summary>
    public class Sql2012EventNotification : Sql2008EventNotification, ISql2012ServerScopedObject
    {
        #region Constructor

        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012EventNotification()
        {
        }

        #endregion Constructor

        #region Property overrides

        #endregion Property overrides

        #region Methods

        /// <summary>
        /// Event types attached to this notification are built as the 2012 variant, so their
        /// scripting matches the notification's version.
        /// </summary>
        internal override Sql2005EventType CreateEventType() => new Sql2012EventType();

        #endregion Methods
    }
}
