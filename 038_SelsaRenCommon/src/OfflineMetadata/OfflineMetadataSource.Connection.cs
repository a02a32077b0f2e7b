using System;

namespace SelsaRen.Common.OfflineMetadata
{
    public abstract partial class OfflineMetadataSource<TDataSource>
    {
        /// <summary>
        /// Drops the source and the tables read from it; the next TryConnect asks CreateDataSource
        /// again. The source itself is left open for the one who handed it in.
        /// </summary>
        public void CloseConnection()
        {
            m_dataSource = default(TDataSource);
            m_sysViews = null;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                CloseConnection();
            }
        }
    }
}
