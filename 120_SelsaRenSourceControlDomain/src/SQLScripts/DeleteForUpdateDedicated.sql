IF EXISTS (SELECT 1 FROM sys.triggers WHERE [parent_class] = 0 AND [name] = N'SelsaRen_SourceControl_DDLTrigger')
	DROP TRIGGER [SelsaRen_SourceControl_DDLTrigger] ON DATABASE
