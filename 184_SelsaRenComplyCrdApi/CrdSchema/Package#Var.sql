IF OBJECT_ID(N'SelsaRen.[Package#Var]', N'U') IS NULL
CREATE TABLE SelsaRen.[Package#Var]
(
	[SurrogateId] uniqueidentifier NOT NULL PRIMARY KEY,
	[Id] uniqueidentifier,
	[ComplyInstanceName] nvarchar(200),
	[ServerName] nvarchar(256),
	[NoOfEvents] bigint,
	[CreateTime] datetimeoffset,
	[StartTime] datetimeoffset,
	[EndTime] datetimeoffset,
	[Status] int,
	[ReferencingEventsHash] varbinary(32),
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
