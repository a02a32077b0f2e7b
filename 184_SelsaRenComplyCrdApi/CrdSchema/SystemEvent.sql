IF OBJECT_ID(N'SelsaRen.[SystemEvent]', N'U') IS NULL
CREATE TABLE SelsaRen.[SystemEvent]
(
	[Id] uniqueidentifier NOT NULL PRIMARY KEY,
	[StartTime] datetimeoffset,
	[EventTypeId] int,
	[ServerName] nvarchar(256),
	[TextData] nvarchar(max),
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
