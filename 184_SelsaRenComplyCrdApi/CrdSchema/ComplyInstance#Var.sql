IF OBJECT_ID(N'SelsaRen.[ComplyInstance#Var]', N'U') IS NULL
CREATE TABLE SelsaRen.[ComplyInstance#Var]
(
	[SurrogateId] uniqueidentifier NOT NULL PRIMARY KEY,
	[Id] uniqueidentifier,
	[ServerName] nvarchar(50),
	[IsCentralInstance] bit,
	[IsCluster] bit,
	[ClusterName] nvarchar(256),
	[EncryptionKeyID] uniqueidentifier,
	[Data] varbinary(max),
	[Deleted] bit,
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
