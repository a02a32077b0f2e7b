IF OBJECT_ID(N'SelsaRen.[Package#Const]', N'U') IS NULL
CREATE TABLE SelsaRen.[Package#Const]
(
	[Id] uniqueidentifier NOT NULL PRIMARY KEY,
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
