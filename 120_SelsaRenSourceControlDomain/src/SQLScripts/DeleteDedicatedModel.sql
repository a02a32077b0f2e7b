IF EXISTS (SELECT 1 FROM sys.triggers WHERE [parent_class] = 0 AND [name] = N'SelsaRen_SourceControl_DDLTrigger')
	DROP TRIGGER [SelsaRen_SourceControl_DDLTrigger] ON DATABASE
GO
IF OBJECT_ID(N'[dbo].[SelsaRen_SourceControl_DatabaseLog]', N'U') IS NOT NULL
	DROP TABLE [dbo].[SelsaRen_SourceControl_DatabaseLog]
GO
IF EXISTS (SELECT 1 FROM sys.extended_properties WHERE [class] = 0 AND [name] = N'SelsaRen_SourceControl_FrameworkVersion')
	EXEC sys.sp_dropextendedproperty @name = N'SelsaRen_SourceControl_FrameworkVersion'
