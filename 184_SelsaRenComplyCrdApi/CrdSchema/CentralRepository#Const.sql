IF OBJECT_ID(N'SelsaRen.[CentralRepository#Const]', N'U') IS NULL
CREATE TABLE SelsaRen.[CentralRepository#Const]
(
	[Id] uniqueidentifier NOT NULL PRIMARY KEY,
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
