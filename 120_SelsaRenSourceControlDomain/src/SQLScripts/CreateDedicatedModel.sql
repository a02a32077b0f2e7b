IF OBJECT_ID(N'[dbo].[SelsaRen_SourceControl_DatabaseLog]', N'U') IS NULL
CREATE TABLE [dbo].[SelsaRen_SourceControl_DatabaseLog] (
	[ObjectID] int IDENTITY(1, 1) NOT NULL PRIMARY KEY,
	[PostTime] datetime NOT NULL,
	[DatabaseUser] nvarchar(256) NULL,
	[Event] nvarchar(128) NULL,
	[DatabaseName] nvarchar(256) NULL,
	[SchemaName] nvarchar(256) NULL,
	[ObjectName] nvarchar(256) NULL,
	[ObjectType] nvarchar(128) NULL,
	[NewObjectName] nvarchar(256) NULL,
	[ParentObjectName] nvarchar(256) NULL,
	[ParentObjectType] nvarchar(128) NULL,
	[TSQL] nvarchar(max) NULL,
	[XmlEvent] nvarchar(max) NULL
)
GO
IF EXISTS (SELECT 1 FROM sys.extended_properties WHERE [class] = 0 AND [name] = N'SelsaRen_SourceControl_FrameworkVersion')
	EXEC sys.sp_updateextendedproperty @name = N'SelsaRen_SourceControl_FrameworkVersion', @value = N'{0}'
ELSE
	EXEC sys.sp_addextendedproperty @name = N'SelsaRen_SourceControl_FrameworkVersion', @value = N'{0}'
GO
CREATE TRIGGER [SelsaRen_SourceControl_DDLTrigger] ON DATABASE
FOR DDL_DATABASE_LEVEL_EVENTS
AS
BEGIN
	SET NOCOUNT ON;
	DECLARE @e xml = EVENTDATA();
	INSERT INTO [dbo].[SelsaRen_SourceControl_DatabaseLog]
		([PostTime], [DatabaseUser], [Event], [DatabaseName], [SchemaName], [ObjectName], [ObjectType], [NewObjectName], [ParentObjectName], [ParentObjectType], [TSQL], [XmlEvent])
	VALUES (
		GETDATE(),
		@e.value('(/EVENT_INSTANCE/LoginName)[1]', 'nvarchar(256)'),
		@e.value('(/EVENT_INSTANCE/EventType)[1]', 'nvarchar(128)'),
		@e.value('(/EVENT_INSTANCE/DatabaseName)[1]', 'nvarchar(256)'),
		@e.value('(/EVENT_INSTANCE/SchemaName)[1]', 'nvarchar(256)'),
		@e.value('(/EVENT_INSTANCE/ObjectName)[1]', 'nvarchar(256)'),
		@e.value('(/EVENT_INSTANCE/ObjectType)[1]', 'nvarchar(128)'),
		@e.value('(/EVENT_INSTANCE/NewObjectName)[1]', 'nvarchar(256)'),
		@e.value('(/EVENT_INSTANCE/TargetObjectName)[1]', 'nvarchar(256)'),
		@e.value('(/EVENT_INSTANCE/TargetObjectType)[1]', 'nvarchar(128)'),
		@e.value('(/EVENT_INSTANCE/TSQLCommand/CommandText)[1]', 'nvarchar(max)'),
		CONVERT(nvarchar(max), @e))
END
