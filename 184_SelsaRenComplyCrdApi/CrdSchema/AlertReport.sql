IF OBJECT_ID(N'SelsaRen.[AlertReports]', N'U') IS NULL
CREATE TABLE SelsaRen.[AlertReports]
(
	[Id] uniqueidentifier NOT NULL PRIMARY KEY,
	[AlertName] nvarchar(100),
	[Severity] int,
	[TriggeredOn] datetimeoffset,
	[ComplyInstanceName] nvarchar(1000),
	[Summary] nvarchar(max),
	[UserTitle] nvarchar(1000),
	[UserSummary] nvarchar(max),
	[AlertId] uniqueidentifier,
	[EventId] uniqueidentifier,
	[Deleted] bit,
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
