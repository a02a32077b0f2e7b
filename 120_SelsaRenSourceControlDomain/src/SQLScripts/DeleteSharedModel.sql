DELETE FROM [{1}].[SelsaRen_SourceControl].[Objects] WHERE [DatabaseID] = {0}
DELETE FROM [{1}].[SelsaRen_SourceControl].[ChangeLog] WHERE [DatabaseName] = {0}
DELETE FROM [{1}].[SelsaRen_SourceControl].[ExcludedObjects] WHERE [DatabaseID] = {0}
DELETE FROM [{1}].[SelsaRen_SourceControl].[Policies] WHERE [DatabaseID] = {0}
DELETE FROM [{1}].[SelsaRen_SourceControl].[UserMappings] WHERE [DatabaseID] = {0}
/*Cloud
IF EXISTS (SELECT 1 FROM sys.triggers WHERE [parent_class] = 0 AND [name] = N'SelsaRen_SourceControl_DDLTrigger')
	DROP TRIGGER [SelsaRen_SourceControl_DDLTrigger] ON DATABASE
Cloud*/
