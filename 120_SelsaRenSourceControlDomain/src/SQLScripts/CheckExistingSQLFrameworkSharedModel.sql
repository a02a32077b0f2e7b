IF OBJECT_ID(N'[SelsaRen_SourceControl].[Objects]', N'U') IS NOT NULL AND OBJECT_ID(N'[SelsaRen_SourceControl].[UserMappings]', N'U') IS NOT NULL
	SELECT 'true'
ELSE
	SELECT 'false'
