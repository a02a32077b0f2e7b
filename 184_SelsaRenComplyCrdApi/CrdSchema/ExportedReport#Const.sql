IF OBJECT_ID(N'SelsaRen.[ExportedReport#Const]', N'U') IS NULL
CREATE TABLE SelsaRen.[ExportedReport#Const]
(
	[Id] uniqueidentifier NOT NULL PRIMARY KEY,
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
