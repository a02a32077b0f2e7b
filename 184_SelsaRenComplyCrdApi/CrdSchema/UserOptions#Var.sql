IF OBJECT_ID(N'SelsaRen.[UserOptions#Var]', N'U') IS NULL
CREATE TABLE SelsaRen.[UserOptions#Var]
(
	[SurrogateId] uniqueidentifier NOT NULL PRIMARY KEY,
	[Id] uniqueidentifier,
	[UserName] nvarchar(200),
	[Data] varbinary(max),
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
