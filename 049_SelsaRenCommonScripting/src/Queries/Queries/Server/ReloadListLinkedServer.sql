SELECT srv.[srvname] AS [Name], srv.[srvid] AS [Id]
FROM master.dbo.sysservers AS srv
WHERE srv.[srvid] > 0
