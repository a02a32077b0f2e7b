IF OBJECT_ID(N'SelsaRen.[SystemSettings#Const]', N'U') IS NULL
CREATE TABLE SelsaRen.[SystemSettings#Const]
(
	[Id] uniqueidentifier NOT NULL PRIMARY KEY,
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
