IF OBJECT_ID(N'SelsaRen.[ReportDefinition#Const]', N'U') IS NULL
CREATE TABLE SelsaRen.[ReportDefinition#Const]
(
	[Id] uniqueidentifier NOT NULL PRIMARY KEY,
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
