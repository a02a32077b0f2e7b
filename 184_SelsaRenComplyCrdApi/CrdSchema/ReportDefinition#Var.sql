IF OBJECT_ID(N'SelsaRen.[ReportDefinition#Var]', N'U') IS NULL
CREATE TABLE SelsaRen.[ReportDefinition#Var]
(
	[SurrogateId] uniqueidentifier NOT NULL PRIMARY KEY,
	[Id] uniqueidentifier,
	[UserName] nvarchar(200),
	[DefinitionName] nvarchar(200),
	[DefinitionData] varbinary(max),
	[Deleted] bit,
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
