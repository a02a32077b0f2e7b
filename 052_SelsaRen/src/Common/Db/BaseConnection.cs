namespace SelsaRen.Common.Db
{
    /// <summary>
    /// A server connection opened with the settings of one stored connection.
    /// </summary>
    public abstract class BaseConnection : BaseDatabase
    {
        protected BaseConnection(BaseConnectionInfo databaseInfo)
            : base(databaseInfo)
        {
        }

        public new BaseConnectionInfo DatabaseInfo => m_session as BaseConnectionInfo;
    }
}
