IF OBJECT_ID(N'SelsaRen.[SystemSettings#Var]', N'U') IS NULL
CREATE TABLE SelsaRen.[SystemSettings#Var]
(
	[SurrogateId] uniqueidentifier NOT NULL PRIMARY KEY,
	[Id] uniqueidentifier,
	[Data] nvarchar(max),
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
