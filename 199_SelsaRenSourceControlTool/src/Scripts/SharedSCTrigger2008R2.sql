CREATE TRIGGER [{0}] ON {6}
FOR {7}DDL_DATABASE_LEVEL_EVENTS
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @e xml;
    SET @e = EVENTDATA();
    INSERT INTO {1}
    VALUES (
        GETDATE(),
        @e.value('(/EVENT_INSTANCE/LoginName)[1]', 'nvarchar(256)'),
        @e.value('(/EVENT_INSTANCE/EventType)[1]', 'nvarchar(128)'),
        @e.value('(/EVENT_INSTANCE/SchemaName)[1]', 'nvarchar(256)'),
        @e.value('(/EVENT_INSTANCE/DatabaseName)[1]', 'nvarchar(256)'),
        @e.value('(/EVENT_INSTANCE/ObjectName)[1]', 'nvarchar(256)'),
        @e.value('(/EVENT_INSTANCE/ObjectType)[1]', 'nvarchar(128)'),
        @e.value('(/EVENT_INSTANCE/NewObjectName)[1]', 'nvarchar(256)'),
        @e.value('(/EVENT_INSTANCE/TargetObjectName)[1]', 'nvarchar(256)'),
        @e.value('(/EVENT_INSTANCE/TargetObjectType)[1]', 'nvarchar(128)'),
        @e.value('(/EVENT_INSTANCE/TSQLCommand/CommandText)[1]', 'nvarchar(max)'),
        @e);
END
