SELECT srv.[srvname] AS [Name], srv.[srvid] AS [Id], srv.[catalog] AS [Catalog], srv.[datasource] AS [DataSource], srv.[location] AS [Location],
	srv.[srvproduct] AS [ProductName], srv.[providername] AS [ProviderName], srv.[dpub] AS [DistPublisher], srv.[schemadate] AS [DateLastModified],
	srv.[providerstring] AS [ProviderString], srv.[collation] AS [CollationName], srv.[collationcompatible] AS [CollationCompatible], srv.[dataaccess] AS [DataAccess],
	srv.[dist] AS [Distributor], srv.[pub] AS [Publisher], srv.[rpc] AS [Rpc], srv.[rpcout] AS [RpcOut], srv.[useremotecollation] AS [UseRemoteCollation],
	srv.[sub] AS [Subscriber], srv.[connecttimeout] AS [ConnectTimeout], srv.[lazyschemavalidation] AS [LazySchemaValidation], srv.[querytimeout] AS [QueryTimeout]
FROM master.dbo.sysservers AS srv
WHERE srv.[srvid] > 0 {0}
