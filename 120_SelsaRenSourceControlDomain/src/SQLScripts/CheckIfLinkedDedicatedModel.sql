IF OBJECT_ID(N'[dbo].[SelsaRen_SourceControl_DatabaseLog]', N'U') IS NOT NULL
	SELECT 'true'
ELSE
	SELECT 'false'
