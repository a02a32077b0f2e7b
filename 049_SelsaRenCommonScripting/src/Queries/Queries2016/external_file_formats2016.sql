SELECT t1.[file_format_id],
	t1.[name],
	t1.[format_type],
	t1.[field_terminator],
	t1.[string_delimiter] AS [string_delimiter],
	t1.[date_format],
	t1.[use_type_default],
	t1.[serde_method],
	t1.[row_terminator],
	t1.[encoding],
	t1.[data_compression]
FROM sys.external_file_formats AS t1
