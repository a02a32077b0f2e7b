SELECT ISNULL((SELECT CONVERT(decimal(18, 2), CONVERT(nvarchar(32), [value])) FROM sys.extended_properties WHERE [class] = 0 AND [name] = N'SelsaRen_SourceControl_FrameworkVersion'), 0)
