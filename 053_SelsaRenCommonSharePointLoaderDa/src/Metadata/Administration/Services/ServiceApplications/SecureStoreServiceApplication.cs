/*
 * Overrides database loading for a Secure Store service application so that it reports one
 * database, looked up by ServiceHelper under the name "Database".
 */
using SelsaRen.Common.Logging;

using SelsaRen.Common.SharePointLoader.Code.Helper;
using System;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
    public class SecureStoreServiceApplication : IisWebServiceApplication
    {
        public SecureStoreServiceApplication( object spObject ) : base( spObject )
        {

        }

        /// <summary>
        /// Databases is replaced before the try, so after a failure it is an empty list. Database
        /// is assigned only if InitDatabase returns, so a throw leaves its earlier value in place.
        /// </summary>
        public override void LoadDatabases( Guid serviceId )
        {
            Databases = new List<DatabaseMetadata>();

            try
            {
                 Database = ServiceHelper.InitDatabase( serviceId , this.Id , "Database" );

                if ( Database != null )
                    Databases.Add( Database );
            }
            catch ( Exception ex )
            {
                Logger.Error( "Failed to load databases for SecureStoreServiceApplication" );

                Logger.Exception( ex );
            }
        }
    }
}
