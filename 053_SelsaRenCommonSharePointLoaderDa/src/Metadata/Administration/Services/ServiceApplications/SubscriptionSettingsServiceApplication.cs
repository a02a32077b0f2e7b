/*
 * Loads the single database of a subscription settings service application through ServiceHelper,
 * keyed by the service id, this application's Id and the name "Database".
 */
using SelsaRen.Common.Logging;

using SelsaRen.Common.SharePointLoader.Code.Helper;
using System;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
    public class SubscriptionSettingsServiceApplication : IisWebServiceApplication
    {
        public SubscriptionSettingsServiceApplication( object spObject ) : base( spObject )
        {

        }

        public override void LoadDatabases( Guid serviceId )
        {
            Databases = new List<DatabaseMetadata>();

            try
            {
                Database = ServiceHelper.InitDatabase( serviceId , Id , "Database" );

                // A null result leaves Databases empty rather than holding a null entry.
                if ( Database != null )
                   Databases.Add( Database );
            }
            catch ( Exception ex )
            {
                // The error is logged first, so the message comes before the exception details in
                // the log.
                Logger.Error( "Failed to load databases for SubscriptionSettingsServiceApplication" );

                Logger.Exception( ex );
            }
        }
    }
}
