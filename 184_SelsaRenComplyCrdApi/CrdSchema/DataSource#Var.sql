IF OBJECT_ID(N'SelsaRen.[DataSource#Var]', N'U') IS NULL
CREATE TABLE SelsaRen.[DataSource#Var]
(
	[SurrogateId] uniqueidentifier NOT NULL PRIMARY KEY,
	[Id] uniqueidentifier,
	[Name] nvarchar(max),
	[Data] varbinary(max),
	[Deleted] bit,
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
