IF OBJECT_ID(N'SelsaRen.[ComplyInstance#Const]', N'U') IS NULL
CREATE TABLE SelsaRen.[ComplyInstance#Const]
(
	[Id] uniqueidentifier NOT NULL PRIMARY KEY,
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
