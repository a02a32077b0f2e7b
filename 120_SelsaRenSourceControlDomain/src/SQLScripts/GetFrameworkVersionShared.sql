IF OBJECT_ID(N'[SelsaRen_SourceControl].[FrameworkVersion]', N'FN') IS NULL
	SELECT CONVERT(decimal(18, 2), 0)
ELSE
	EXEC (N'SELECT [SelsaRen_SourceControl].[FrameworkVersion]()')
