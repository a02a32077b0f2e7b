IF OBJECT_ID(N'[SelsaRen_SourceControl].[UserMappings]', N'U') IS NOT NULL
	AND EXISTS (SELECT 1 FROM [SelsaRen_SourceControl].[UserMappings] WHERE [DatabaseID] = DB_ID(N'{0}'))
	SELECT 'true'
ELSE
	SELECT 'false'
