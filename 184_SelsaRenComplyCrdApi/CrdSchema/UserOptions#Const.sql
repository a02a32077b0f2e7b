IF OBJECT_ID(N'SelsaRen.[UserOptions#Const]', N'U') IS NULL
CREATE TABLE SelsaRen.[UserOptions#Const]
(
	[Id] uniqueidentifier NOT NULL PRIMARY KEY,
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
