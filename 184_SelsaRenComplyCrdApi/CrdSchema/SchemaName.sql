IF OBJECT_ID(N'SelsaRen.[SchemaName]', N'U') IS NULL
CREATE TABLE SelsaRen.[SchemaName]
(
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[SchemaName] nvarchar(200),
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
