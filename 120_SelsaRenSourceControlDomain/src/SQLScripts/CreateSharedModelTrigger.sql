CREATE TRIGGER [SelsaRen_SourceControl_DDLTrigger]
/*ServerTrigger
ON ALL SERVER
FOR DDL_DATABASE_LEVEL_EVENTS
ServerTrigger*/
/*DatabaseTrigger
ON DATABASE
FOR DDL_DATABASE_LEVEL_EVENTS
DatabaseTrigger*/
AS
BEGIN
	SET NOCOUNT ON;
	DECLARE @e xml = EVENTDATA();
	DECLARE @databaseID int = DB_ID(@e.value('(/EVENT_INSTANCE/DatabaseName)[1]', 'nvarchar(256)'));
	IF NOT EXISTS (SELECT 1 FROM
/*NonCloud
		[{0}].
NonCloud*/
		[SelsaRen_SourceControl].[UserMappings] WHERE [DatabaseID] = @databaseID)
		RETURN;
	INSERT INTO
/*NonCloud
		[{0}].
NonCloud*/
		[SelsaRen_SourceControl].[ChangeLog]
		([PostTime], [DatabaseName], [DatabaseUser], [Event], [SchemaName], [ObjectName], [ObjectType], [NewObjectName], [ParentObjectName], [ParentObjectType], [TSQL], [XmlEvent])
	VALUES (
		GETDATE(),
		@databaseID,
		@e.value('(/EVENT_INSTANCE/LoginName)[1]', 'nvarchar(256)'),
		@e.value('(/EVENT_INSTANCE/EventType)[1]', 'nvarchar(128)'),
		@e.value('(/EVENT_INSTANCE/SchemaName)[1]', 'nvarchar(256)'),
		@e.value('(/EVENT_INSTANCE/ObjectName)[1]', 'nvarchar(256)'),
		@e.value('(/EVENT_INSTANCE/ObjectType)[1]', 'nvarchar(128)'),
		@e.value('(/EVENT_INSTANCE/NewObjectName)[1]', 'nvarchar(256)'),
		@e.value('(/EVENT_INSTANCE/TargetObjectName)[1]', 'nvarchar(256)'),
		@e.value('(/EVENT_INSTANCE/TargetObjectType)[1]', 'nvarchar(128)'),
		@e.value('(/EVENT_INSTANCE/TSQLCommand/CommandText)[1]', 'nvarchar(max)'),
		CONVERT(nvarchar(max), @e))
END
