IF OBJECT_ID(N'SelsaRen.[AccessedObject]', N'U') IS NULL
CREATE TABLE SelsaRen.[AccessedObject]
(
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[EventId] uniqueidentifier,
	[SchemaNameId] int,
	[ObjectNameId] int,
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
