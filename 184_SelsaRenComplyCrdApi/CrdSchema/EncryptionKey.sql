IF OBJECT_ID(N'SelsaRen.[EncryptionKey]', N'U') IS NULL
CREATE TABLE SelsaRen.[EncryptionKey]
(
	[Id] uniqueidentifier NOT NULL PRIMARY KEY,
	[Name] nvarchar(50),
	[BelongTo] nvarchar(50),
	[EncryptionKey] varbinary(50),
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
