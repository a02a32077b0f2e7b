IF OBJECT_ID(N'SelsaRen.[CentralRepository#Var]', N'U') IS NULL
CREATE TABLE SelsaRen.[CentralRepository#Var]
(
	[SurrogateId] uniqueidentifier NOT NULL PRIMARY KEY,
	[Id] uniqueidentifier,
	[Name] nvarchar(200),
	[Version] varchar(20),
	[PreviousVersion] varchar(20),
	[DefaultEncryptionKeyId] uniqueidentifier,
	[EvidenceLockerEncryptionKeyId] uniqueidentifier,
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
