IF OBJECT_ID(N'SelsaRen.[DataSource#Const]', N'U') IS NULL
CREATE TABLE SelsaRen.[DataSource#Const]
(
	[Id] uniqueidentifier NOT NULL PRIMARY KEY,
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
