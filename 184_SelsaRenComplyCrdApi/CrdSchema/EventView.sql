IF OBJECT_ID(N'SelsaRen.EventView', N'V') IS NOT NULL
DROP VIEW SelsaRen.EventView;
GO
CREATE VIEW SelsaRen.EventView
AS
SELECT [Id], [RowVersion], [ServerName], [StartTime], [Duration], [ApplicationName], [ClientHostName], [LoginName],
	[DatabaseName], [DatabaseId], [Success], [ObjectId], [SchemaName], [ObjectName], [TransactionId], [TextData],
	[Operation], [AccessedObjectsList], [Error], [EventTypeId], [IsInternalEvent],
	ROW_NUMBER() OVER (ORDER BY [StartTime], [Id]) AS [RowNumber]
FROM
(
	SELECT e.[Id], e.[RowVersion], svn.[ServerName], e.[StartTime], e.[Duration], an.[ApplicationName],
		chn.[ClientHostName], ln.[LoginName], dn.[DatabaseName], e.[DatabaseId], e.[Success], e.[ObjectId],
		sn.[SchemaName], obn.[ObjectName], e.[TransactionId], e.[TextData], e.[Operation], e.[AccessedObjectsList],
		e.[Error], CAST(10 AS int) AS [EventTypeId], CAST(0 AS bit) AS [IsInternalEvent]
	FROM SelsaRen.Event AS e
	LEFT JOIN SelsaRen.ServerName AS svn ON svn.[Id] = e.[ServerNameId]
	LEFT JOIN SelsaRen.ApplicationName AS an ON an.[Id] = e.[ApplicationNameId]
	LEFT JOIN SelsaRen.ClientHostName AS chn ON chn.[Id] = e.[ClientHostNameId]
	LEFT JOIN SelsaRen.LoginName AS ln ON ln.[Id] = e.[LoginNameId]
	LEFT JOIN SelsaRen.DatabaseName AS dn ON dn.[Id] = e.[DatabaseNameId]
	LEFT JOIN SelsaRen.SchemaName AS sn ON sn.[Id] = e.[SchemaNameId]
	LEFT JOIN SelsaRen.ObjectName AS obn ON obn.[Id] = e.[ObjectNameId]
	UNION ALL
	SELECT se.[Id], se.[RowVersion], se.[ServerName], se.[StartTime], NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL,
		NULL, NULL, NULL, se.[TextData], NULL, NULL, NULL, se.[EventTypeId], CAST(1 AS bit)
	FROM SelsaRen.SystemEvent AS se
) AS events;
GO
