/*ServerTrigger
IF EXISTS (SELECT 1 FROM sys.server_triggers WHERE [name] = N'SelsaRen_SourceControl_DDLTrigger')
	DROP TRIGGER [SelsaRen_SourceControl_DDLTrigger] ON ALL SERVER
ServerTrigger*/
/*DatabaseTrigger
IF EXISTS (SELECT 1 FROM sys.triggers WHERE [parent_class] = 0 AND [name] = N'SelsaRen_SourceControl_DDLTrigger')
	DROP TRIGGER [SelsaRen_SourceControl_DDLTrigger] ON DATABASE
DatabaseTrigger*/
GO
EXEC [{0}].sys.sp_executesql N'IF OBJECT_ID(N''[SelsaRen_SourceControl].[FrameworkVersion]'', N''FN'') IS NOT NULL DROP FUNCTION [SelsaRen_SourceControl].[FrameworkVersion]'
