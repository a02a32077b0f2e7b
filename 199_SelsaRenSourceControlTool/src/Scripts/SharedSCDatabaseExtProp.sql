USE [{0}];
EXEC sp_addextendedproperty @name = N'SourceControl', @value = N'{0}'
