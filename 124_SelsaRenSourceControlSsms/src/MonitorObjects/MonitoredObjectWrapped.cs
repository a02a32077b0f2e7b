using SelsaRen.SourceControl.Ssms.WrapperClasses;

namespace SelsaRen.SourceControl.Ssms.MonitorObjects
{
    /// <summary>
    ///  helper class 
    /// </summary>
    internal class MonitoredObjectWrapped
    {
        private bool m_isLocked;
        private bool m_isCheckedOut;
        private bool m_isEdited;
        private bool m_isDropped;

        private string m_currentDbUser;
        private string m_loginName;
        private ObjectMappingInfo m_omi;

        /// <summary>
        ///  Constructor
        /// </summary>
        public MonitoredObjectWrapped()
        {
        }

        /// <summary>
        ///  Constructor in witch all fields are initialized
        /// </summary>
        public MonitoredObjectWrapped(ObjectMappingInfo omi, bool isLocked, string currentDbUser, string loginName, bool isCheckedOut, bool isEdited, bool isDroppeed)
        {
            m_omi = omi;
            m_isLocked = isLocked;
            m_currentDbUser = currentDbUser;
            m_loginName = loginName;
            m_isCheckedOut = isCheckedOut;
            m_isEdited = isEdited;
            m_isDropped = isDroppeed;
        }

        #region :::Public Property:::

        /// <summary>
        ///   returns ObjectMappingInfo
        /// </summary>
        public ObjectMappingInfo ObjectMappInfo { get { return m_omi; } set { m_omi = value; } }
        /// <summary>
        ///  truue if object state is locked
        /// </summary>
        public bool IsLocked { get { return m_isLocked; } set { m_isLocked = value; } }
        /// <summary>
        ///  current db user = DB user name
        /// </summary>
        public string CurrentDbUser { get { return m_currentDbUser; } set { m_currentDbUser = value; } }
        /// <summary>
        ///    login name
        /// </summary>
        public string LoginName { get { return m_loginName; } set { m_loginName = value; } }
        /// <summary>
        ///    returns true if object state is checkout
        /// </summary>
        public bool IsCheckedOut { get { return m_isCheckedOut; } set { m_isCheckedOut = value; } }
        /// <summary>
        ///    returns true if the object is edited
        /// </summary>
        public bool IsEdited { get { return m_isEdited; } set { m_isEdited = value; } }
        /// <summary>
        ///    returns true if the object is deleted
        /// </summary>
        public bool IsDropped { get { return m_isDropped; } set { m_isDropped = value; } }
        #endregion
    }
}
