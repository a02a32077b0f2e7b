IF OBJECT_ID(N'SelsaRen.AccessedObjectView', N'V') IS NOT NULL
DROP VIEW SelsaRen.AccessedObjectView;
GO
CREATE VIEW SelsaRen.AccessedObjectView
AS
SELECT ao.[Id], ao.[EventId], sn.[SchemaName], obn.[ObjectName]
FROM SelsaRen.AccessedObject AS ao
LEFT JOIN SelsaRen.SchemaName AS sn ON sn.[Id] = ao.[SchemaNameId]
LEFT JOIN SelsaRen.ObjectName AS obn ON obn.[Id] = ao.[ObjectNameId];
GO
