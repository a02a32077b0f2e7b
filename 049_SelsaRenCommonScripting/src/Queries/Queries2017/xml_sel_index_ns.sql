SELECT t1.[object_id],
	t1.[index_id],
	t1.[is_default_uri],
	t1.[uri],
	t1.[prefix]
FROM sys.selective_xml_index_namespaces AS t1
