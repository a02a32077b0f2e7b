IF OBJECT_ID(N'SelsaRen.BeforeAfterChangeView', N'V') IS NOT NULL
DROP VIEW SelsaRen.BeforeAfterChangeView;
GO
CREATE VIEW SelsaRen.BeforeAfterChangeView
AS
SELECT c.[Id], c.[BeforeAfterEventId], c.[RowId], cn.[ColumnName], c.[BeforeValue], c.[AfterValue]
FROM SelsaRen.[BeforeAfterChange] c
LEFT JOIN SelsaRen.[ColumnName] cn ON cn.[Id] = c.[ColumnNameId];
GO
